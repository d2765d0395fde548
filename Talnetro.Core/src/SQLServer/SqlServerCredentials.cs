/*
 * Holds SQL Server login details and builds a connection string from them each time Login is read.
 */
namespace Talnetro.Core.SQLServer
{
    public class SqlServerCredentials
    {
        private readonly bool _enableEncryption;

        public SqlServerCredentials(string user, string password, string server, string database, bool enableEncryption = false)
        {
            Password = password;
            Database = database;
            _enableEncryption = enableEncryption;
            Server = server;
            User = user;
        }

        public string Password { get; private set; }
        public string Server { get; private set; }
        public string Database { get; private set; }
        public string User { get; private set; }

        public string Login
        {
            get
            {
                // With server S, user U, password P and database D, this gives
                // "server=S;uid=U;pwd=P;database=D", and ";Encrypt=True;" is appended when
                // encryption was requested.
                var loginString = string.Format("server={0};uid={1};pwd={2};database={3}", Server, User, Password, Database);
                if (_enableEncryption)
                {
                    loginString += ";Encrypt=True;";
                }
                return loginString;
            }
        }
    }
}
