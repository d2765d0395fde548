/*
 * Parses -in, -out and -password, then encrypts the input file into the output file. It decrypts
 * the output back into memory with the same password, salt and iteration count, and compares the
 * result byte for byte with the input. The exit code is 0 only when they match.
 */
using System;
using System.IO;
using System.Linq;
using Talnetro.Core.CommandLine;

namespace Example
{
    /// <summary>
    /// talnetro -in FILE -out FILE -password TEXT: encrypts FILE into the new file OUT, decrypts OUT
    /// back into memory and tells whether the bytes match.
    /// </summary>
    public static class TalnetroExample
    {
        public static int Run(string[] args)
        {
            CommandLineParser parser;
            try
            {
                parser = new CommandLineParser(args);
            }
            catch (ArgumentException)
            {
                // A parse failure leaves parser null, so it takes the same usage path as a missing
                // parameter.
                parser = null;
            }
            // All three parameters must be present; the method group ParameterExists is tested for
            // each name.
            if (parser == null || !new[] { "-in", "-out", "-password" }.All(parser.ParameterExists))
            {
                Console.WriteLine("usage: Example.exe talnetro -in FILE -out FILE -password TEXT");
                return 1;
            }

            var input = parser.GetParameter("-in");
            var output = parser.GetParameter("-out");
            var password = parser.GetParameter("-password");
            var engine = new EncryptionEngine();
            engine.EncryptFile(input, output, password, EncryptionEngine.Salt, EncryptionEngine.Iterations);
            // Decryption has to use the same salt and iteration count as encryption; both calls
            // take them from the EncryptionEngine constants.
            var decrypted = engine.DecryptToMemory(output, password, EncryptionEngine.Salt, EncryptionEngine.Iterations);

            // Reads the whole input file into memory for the comparison.
            var match = decrypted.SequenceEqual(File.ReadAllBytes(input));
            Console.WriteLine("{0} encrypted into {1}; decrypted bytes {2} the input", input, output, match ? "match" : "do not match");
            return match ? 0 : 1;
        }
    }
}
