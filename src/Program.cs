/*
 * Runs a conversion drill. It asks for a number of rounds, then in each round draws a random
 * number from 0 to 255 and asks the user for its hex and binary forms. The answers are checked
 * against computed strings, and the result is echoed to the console and logged to prevody.txt. At
 * the end it reports the total error count and the elapsed minutes.
 */
using System; //Primitivní generátor v rozmezí 0 - 255, převod bin a hex
using System.IO;
namespace Prevody
{
    class Program
    {
        const string cesta = "prevody.txt";
        /// <summary>
        /// FileMode.Create truncates any existing log, and the static writer is opened before Main
        /// runs.
        /// </summary>
        static FileStream fs = new FileStream(cesta, FileMode.Create); 
        static StreamWriter sw = new StreamWriter(fs);

        static void Main(string[] args)
        {
            Random nahoda = new Random();
            string binzadano, hexazadano, vypis;
            int nahodnecislo;
            int cislopokusu = 0;
            int chyby = 0; //kolik celkem chyb nadelal
            int sekundy, pocet; //klopotný výpočet délky testu       
            string hexa, bin, spatnavysledek; //vypočtené hexa, bin; špatný výsledek

            DateTime start = DateTime.Now;
            // Re-prompts until the input parses; null input falls back to "0", so zero or negative
            // counts run no rounds.
            do
            {
                Console.Write("Počet pokusů: "); //vstupni velicina pocet pokusu
            } while (!Int32.TryParse(Console.ReadLine() ?? "0", out pocet)); //nečíselný vstup: zeptat se znovu

            while (cislopokusu < pocet)
            {
                nahodnecislo = nahoda.Next(256);
                cislopokusu++;
                Console.WriteLine("{0}) Zadáno desítkové číslo {1}", cislopokusu, nahodnecislo);
                Console.Write("Zadej hexa ve tvaru x resp. xx: ");
                hexazadano = Console.ReadLine().ToUpper();
                hexazadano = hexazadano.Trim();
                hexa = Convert.ToString(nahodnecislo, 16).ToUpper();
                // Pads only when the user typed two characters, so for 10 both "A" and "0A" are
                // accepted.
                if (hexa.Length == 1 && hexazadano.Length == 2)
                {
                    hexa = "0" + hexa;
                }               
                //bin
                Console.Write("Zadej binární ve tvaru xxxx xxxx: ");
                binzadano = Console.ReadLine();//zadane binarni
                binzadano = binzadano.Trim();
                // Binary digits are reparsed as a decimal int to reuse digit grouping, e.g. 5 →
                // "101" → 101 → "0000 0101"; 11111111 still fits an int.
                bin = String.Format("{0:0000 0000}", int.Parse(Convert.ToString(nahodnecislo, 2)));               

                vypis = String.Format("{0})\t\thexa\tbinárně", cislopokusu);
                sw.WriteLine(vypis);
                Console.WriteLine(vypis);
                vypis = String.Format("zadáno\t\t{0}\t{1}", hexazadano, binzadano);
                sw.WriteLine(vypis);
                Console.WriteLine(vypis);
                
                vypis = String.Format("vypočteno\t{0}\t{1}\n", hexa, bin);
                sw.WriteLine(vypis);
                Console.Write(vypis);
                
                spatnavysledek = "";
                if (hexazadano != hexa)
                {
                    spatnavysledek = spatnavysledek + "\tHexa";
                    chyby++;
                }
                // Exact match after Trim, so the single middle space is required.
                if (binzadano != bin)
                {
                    spatnavysledek = spatnavysledek + "\tBin";
                    chyby++;
                }                
                if (spatnavysledek == "")
                {
                    Console.Write("");
                }
                else
                {
                    Console.Write("chyba:\t" + spatnavysledek);
                }
                // Waits for Enter between rounds, and this pause counts toward the measured time.
                Console.ReadLine();
            }

            DateTime cas = DateTime.Now;
            // Truncated to whole seconds, e.g. 90 s gives 1.50 minutes.
            sekundy = (int)cas.Subtract(start).TotalSeconds;
            vypis = String.Format("\nchyby: {0}   čas: {1:n2} minut", chyby, sekundy / 60.0);
            sw.Write(vypis);
            Console.Write(vypis);

            Console.ReadLine();//ponechat kvůli časomíře
            // Closing flushes the buffered log; without it the file could stay empty.
            sw.Close();            
        }
    }
}
