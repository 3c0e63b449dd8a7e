/*
 * Runs the built program as a child process in its own temporary folder, types a round count and
 * then, for each numbered prompt, a hex and a binary answer for the number shown. It then checks
 * the console output and the prevody.txt report left in that folder. The tests check that correct
 * answers raise no errors, that wrong parts are marked and counted, and what the report holds.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Prevody.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// Gives eight binary digits with a space after the fourth, e.g. 5 becomes "101", then
        /// "00000101", then "0000 0101".
        /// </summary>
        static string Bin(int n) => Convert.ToString(n, 2).PadLeft(8, '0').Insert(4, " ");

        // Runs Prevody.dll in a new folder; answer(round, number) gives the typed hex and binary.
        static (string output, string report) Play(int rounds, Func<int, int, string[]> answer, string before = "")
        {
            // A fresh random folder means each run reads only its own prevody.txt.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Prevody.dll") + "\"")
            {
                WorkingDirectory = dir,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8,
            };
            using var p = Process.Start(info);
            var output = new StringBuilder();
            // Text in before is typed ahead of the round count, so a test can send rejected count
            // lines first.
            p.StandardInput.Write(before);
            p.StandardInput.WriteLine(rounds);
            for (int round = 1; round <= rounds; round++)
            {
                Match m;
                // Skips lines until a prompt ends in "round) text number" for the current round;
                // group 2 is the number to convert.
                do
                {
                    string line = p.StandardOutput.ReadLine() ?? throw new Exception("konec: " + output);
                    output.AppendLine(line);
                    m = Regex.Match(line, @"(\d+)\) \D+ (\d+)$");
                } while (!m.Success || m.Groups[1].Value != round.ToString());
                string[] typed = answer(round, int.Parse(m.Groups[2].Value));
                p.StandardInput.WriteLine(typed[0]);
                p.StandardInput.WriteLine(typed[1]);
                p.StandardInput.WriteLine();
            }
            // Closing input before reading the rest lets the final output be collected to its end.
            p.StandardInput.Close();
            output.Append(p.StandardOutput.ReadToEnd());
            p.WaitForExit();
            return (output.ToString(), File.ReadAllText(Path.Combine(dir, "prevody.txt")));
        }

        [Fact]
        public void RightAnswersInEitherHexFormAreNoErrors()
        {
            int small = 0; // below 16 the forms differ, so they alternate there
            // For n = 10 this types "a" first, then "0a" the next time.
            var (output, _) = Play(150, (round, n) => new[] { n.ToString(n < 16 && small++ % 2 == 1 ? "x2" : "x"), Bin(n) });
            Assert.DoesNotContain("chyba:", output);
            Assert.Contains("chyby: 0 ", output);
        }

        [Fact]
        public void WrongPartsAreMarkedAndCounted()
        {
            // Two bad count lines cause three count prompts; round 1's hex is one too high (255
            // wraps to 00) and round 2 is blank, giving 3 errors.
            var (output, _) = Play(2, (round, n) => round == 1 ? new[] { ((n + 1) % 256).ToString("x2"), Bin(n) } : new[] { "", "" }, "dva\n\n");
            Assert.Contains("Počet pokusů: Počet pokusů: Počet pokusů: 1) ", output);
            Assert.Contains("chyba:\t\tHexa2) ", output);
            Assert.Contains("chyba:\t\tHexa\tBin\n", output);
            Assert.Contains("chyby: 3 ", output);
        }

        [Fact]
        public void ReportHoldsEveryRoundAndTheErrorCount()
        {
            var numbers = new int[3];
            // The array is indexed by round, 1 to 2, so slot 0 stays unused.
            var (_, report) = Play(2, (round, n) => new[] { (numbers[round] = n).ToString("x2"), Bin(n) });
            for (int round = 1; round <= 2; round++)
            {
                // The report is expected to show hex in uppercase even though it was typed in
                // lowercase.
                string hexa = numbers[round].ToString("X2"), bin = Bin(numbers[round]);
                Assert.Contains($"{round})\t\thexa\tbinárně\nzadáno\t\t{hexa}\t{bin}\nvypočteno\t{hexa}\t{bin}\n", report);
            }
            Assert.Contains("\nchyby: 0 ", report);
        }
    }
}
