/*
 * Tests for the Talnetro.Core helpers: command-line parsing, process execution, file encryption,
 * file copying, value conversion, serialization, string handling and SQL Server login strings.
 * Each test instance works in its own temporary folder, created in the constructor and deleted
 * with its content in Dispose.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Talnetro.Core.CommandLine;
using Talnetro.Core.Converters;
using Talnetro.Core.Serialization;
using Talnetro.Core.SQLServer;
using Talnetro.Core.StringHelpers;
using Xunit;

namespace Tests
{
    public class TalnetroTests : IDisposable
    {
        /// <summary>
        /// A new Guid per instance means tests running in parallel never share a folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public TalnetroTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            // The true argument deletes recursively, so files a test leaves behind do not block
            // the cleanup.
            Directory.Delete(_folder, true);
        }

        private string PathOf(string name)
        {
            return Path.Combine(_folder, name);
        }

        [Fact]
        public void CommandLineParserReadsNamesWithoutCaseAndRejectsAnOddCount()
        {
            // Arguments are read as name and value pairs. Lookups ignore case, and an unknown name
            // gives an empty string; an odd number of arguments throws ArgumentException.
            var parser = new CommandLineParser(new[] { "-In", "a.txt", "-out", "b.txt" });

            Assert.Equal("a.txt", parser.GetParameter("-IN"));
            Assert.True(parser.ParameterExists("-OUT"));
            Assert.Equal(string.Empty, parser.GetParameter("-password"));
            Assert.Throws<ArgumentException>(() => new CommandLineParser(new[] { "-in", "a.txt", "-out" }));
        }

        [Fact]
        public void ApplicationExecutionServiceReturnsTheExitCodeAndRejectsAMissingProgram()
        {
            // The test runs /bin/sh, so it needs a Unix-like host; the child's exit code 3 comes
            // back as the result.
            Assert.Equal(3, ApplicationExecutionService.ExecuteProgram("/bin/sh", "-c \"exit 3\""));
            Assert.Throws<InvalidOperationException>(() => ApplicationExecutionService.ExecuteProgram(PathOf("missing"), ""));
        }

        [Fact]
        public void EncryptionEngineDecryptsWhatItEncryptedOnlyWithTheSamePassword()
        {
            var original = Encoding.UTF8.GetBytes("inspection report of ship 4711");
            File.WriteAllBytes(PathOf("plain"), original);
            var engine = new EncryptionEngine();
            // The same salt and iteration count are used for encryption and for each decryption.
            engine.EncryptFile(PathOf("plain"), PathOf("secret"), "pass", EncryptionEngine.Salt, EncryptionEngine.Iterations);

            Assert.NotEqual(original, File.ReadAllBytes(PathOf("secret")));
            Assert.Equal(original, engine.DecryptToMemory(PathOf("secret"), "pass", EncryptionEngine.Salt, EncryptionEngine.Iterations));
            engine.DecryptFile(PathOf("secret"), PathOf("back"), "pass", EncryptionEngine.Salt, EncryptionEngine.Iterations);
            Assert.Equal(original, File.ReadAllBytes(PathOf("back")));
            // A wrong password only has to throw some exception; the exact type is not checked.
            Assert.ThrowsAny<Exception>(() => engine.DecryptToMemory(PathOf("secret"), "wrong", EncryptionEngine.Salt, EncryptionEngine.Iterations));
        }

        [Fact]
        public void IoServiceCopiesATreeAndDeletesTheContentOfAFolder()
        {
            Directory.CreateDirectory(PathOf("source/sub"));
            File.WriteAllText(PathOf("source/a.txt"), "a");
            File.WriteAllText(PathOf("source/sub/b.txt"), "b");
            var io = new IoService();

            Assert.True(io.CopyFilesAndSubdirectories(PathOf("source"), PathOf("target")));
            Assert.Equal("b", File.ReadAllText(PathOf("target/sub/b.txt")));
            // The test expects three entries in the copied tree of two files and one subfolder.
            Assert.Equal(3, io.GetAllFilesInThisDirectory(PathOf("target")).Length);

            // The folder's content is deleted while the folder itself stays.
            Assert.True(io.DeleteFilesInDirectory(PathOf("target")));
            Assert.True(Directory.Exists(PathOf("target")));
            Assert.Empty(Directory.GetFileSystemEntries(PathOf("target")));
        }

        [Fact]
        public void ConvertHelperGivesTheDefaultsForNullDbNullAndUnparsableValues()
        {
            Assert.Equal(7, ConvertHelper.ConvertToInteger(null, 7));
            Assert.Equal(7, DBNull.Value.ConvertToInteger(7));
            Assert.Equal(7, "x".ConvertToInteger(7));
            Assert.Equal(12, "12".ConvertToInteger(7));
            Assert.Equal(0d, "x".ConvertToDouble());
            Assert.Null(DBNull.Value.ConvertToNullableInteger());
            Assert.Null("no date".ConvertToNullableDate());
            Assert.Equal(string.Empty, DBNull.Value.ConvertToString());
            Assert.Null(DBNull.Value.ConvertToNullableString());
            // DBNull falls back to the given default, and ConvertNullableBooleanToInteger maps
            // DBNull to -1.
            Assert.True(DBNull.Value.ConvertToBoolean(true));
            Assert.Equal(-1, DBNull.Value.ConvertNullableBooleanToInteger());
            Assert.Equal(0L, DBNull.Value.ConvertToLong());
        }

        /// <summary>
        /// XmlSerializer needs a public type with a public parameterless constructor and public
        /// read-write properties, which is why the class is nested as public.
        /// </summary>
        public class Ship
        {
            public string Name { get; set; }
            public int Lrn { get; set; }
        }

        [Fact]
        public void SerializationHelperRoundTripsThroughXmlAndBinaryFiles()
        {
            var ship = new Ship { Name = "Nordic Star", Lrn = 9123456 };

            File.WriteAllText(PathOf("ship.xml"), ship.Serialize());
            // Deserialize reads from a file path and returns the result; the instance it is called
            // on only fixes the type.
            var fromXml = new Ship().Deserialize(PathOf("ship.xml"));
            Assert.Equal("Nordic Star", fromXml.Name);
            Assert.Equal(9123456, fromXml.Lrn);

            new[] { "a", "b" }.BinarySerialize(PathOf("list.bin"));
            Assert.Equal(new[] { "a", "b" }, new string[0].BinaryDeserialize(PathOf("list.bin")));
        }

        [Fact]
        public void StringHelperJoinsAppendsWrapsAndCleans()
        {
            Assert.Equal("a;b", "a".AddWithSeperator("b", ";"));
            // An empty left side gets no separator, and a whitespace-only right side is not
            // appended.
            Assert.Equal("b", "".AddWithSeperator("b", ";"));
            Assert.Equal("a", "a".AddWithSeperator(" ", ";"));
            // Without an explicit separator a comma and a line break are used.
            Assert.Equal("a," + Environment.NewLine + "b", "a".AddWithSeperator("b"));

            Assert.Equal("path/", "path".AddWhenMissing("/"));
            // The check ignores case, so "FILE.XML" already ends with ".xml"; RemoveWord below
            // matches the same way.
            Assert.Equal("FILE.XML", "FILE.XML".AddWhenMissing(".xml"));
            Assert.Equal("FILE", "FILE.XML".RemoveWord(".xml"));
            Assert.Equal("", "path".RemoveWord("path"));

            var wrapped = "the quick brown fox jumps".AutoTextWrap(12);
            // The limit of 12 falls inside "brown", so the break goes after "the quick" and the
            // space moves to the next line. The test expects only this one break, though the rest
            // is longer than 12.
            Assert.Equal("the quick" + Environment.NewLine + " brown fox jumps", wrapped);
            Assert.Equal("short", "short".AutoTextWrap(12));

            // U+0001 and U+FFFE are not allowed in XML 1.0 text, so both are stripped.
            Assert.Equal("ab", "a\u0001b\uFFFE".RemoveInvalidXmlChars());
        }

        [Fact]
        public void SqlServerCredentialsBuildTheLoginString()
        {
            Assert.Equal("server=srv;uid=me;pwd=pw;database=db", new SqlServerCredentials("me", "pw", "srv", "db").Login);
            // With encryption on, ";Encrypt=True;" is added, ending in a semicolon.
            Assert.Equal("server=srv;uid=me;pwd=pw;database=db;Encrypt=True;", new SqlServerCredentials("me", "pw", "srv", "db", true).Login);
        }
    }
}
