/*
 * Reads command-line arguments as alternating name and value pairs into a lookup built once, in
 * the constructor. Names are lowercased when stored and when looked up, so "-Out" and "-out"
 * match. A name that is absent gives an empty string from GetParameter, and null or empty input
 * gives an empty lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Talnetro.Core.CommandLine
{
    public class CommandLineParser
    {
        private Dictionary<string, string> _commands;

        public CommandLineParser(string[] args)
        {
            _commands = GetCommandDictionary(args);
        }

        public string GetParameter(string parameterName)
        {
            if (!_commands.ContainsKey(parameterName.ToLower())) return string.Empty;
            return _commands[parameterName.ToLower()];
        }

        private static Dictionary<string, string> GetCommandDictionary(string[] args)
        {
            if (args == null)
                return new Dictionary<string, string>();

            if (!args.Any()) 
                return new Dictionary<string, string>();

            // An odd count means some name has no value, for example three arguments, so this
            // throws before any pair is stored.
            if (args.Count()%2 != 0)
            {
                throw new ArgumentException("Missing command name or value");
            }

            var dictionary = new Dictionary<string, string>();

            for (int i = 0; i < args.Length; i += 2)
            {
                var commandName = args[i];
                var value = args[i + 1];
                // Dictionary.Add throws ArgumentException when a name repeats, even if the two
                // differ only in case.
                dictionary.Add(commandName.ToLower(), value);
            }
            return dictionary;
        }

        public bool ParameterExists(string parameterName)
        {
            return  _commands.ContainsKey(parameterName.ToLower());
        }
    }
}
