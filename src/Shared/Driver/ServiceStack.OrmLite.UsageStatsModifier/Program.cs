/*
 * Appends a key as a new last line of a text file unless some non-comment line already equals it.
 * Main checks for two non-empty arguments and that the file exists, then WriteToFile scans the
 * lines and appends; every outcome is only printed to the console.
 */
using System;
using System.IO;

namespace UsageModifier
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length != 2 || string.IsNullOrEmpty(args[0]) || string.IsNullOrEmpty(args[1]))
            {
                Console.WriteLine("Error: Could not parse arguments.");
                return;
            }

            var key = args[0];
            // Path.Combine returns args[1] unchanged when it is an absolute path.
            var file = Path.Combine(Directory.GetCurrentDirectory(), args[1]);
            if (!File.Exists(file))
            {
                Console.WriteLine("Error: Could not find file '{0}'", file);
                return;
            }

            WriteToFile(file, key);
        }

        static void WriteToFile(string fullPath, string key)
        {
            try
            {
                var allLines = File.ReadAllLines(fullPath);

                foreach (var line in allLines)
                {
                    var cur = 0;
                    // Only leading whitespace is skipped, so "  key" matches but "key " does not.
                    while (cur < line.Length && char.IsWhiteSpace(line[cur]))
                        cur++;

                    if (cur >= line.Length)
                        continue;

                    var content = line.Substring(cur);
                    // Lines starting with "//" after indentation never count as a match.
                    if (content.StartsWith("//", StringComparison.Ordinal))
                        continue;

                    if (content == key)
                    {
                        Console.WriteLine("File '{0}' already contains '{1}'", fullPath, key);
                        return;
                    }
                }

                using (var fs = new FileStream(fullPath, FileMode.Append, FileAccess.Write, FileShare.Delete))
                using (var sw = new StreamWriter(fs))
                {
                    // The newline goes first, so the key starts on its own line even without a
                    // trailing newline in the file.
                    sw.Write(Environment.NewLine + key);
                }

                Console.WriteLine("Added '{0}' to '{1}'", key, fullPath);
            }
            catch (Exception ex)
            {
                // Read or write failures are reported here instead of ending the program with an
                // exception.
                Console.WriteLine("Error: {0}", ex.Message);
            }
        }
    }
}
