// Stand-in for SQL Server's client, System.Data.SqlClient: only the members that UrunHizmetleri
// calls, each handing on to PostgreSQL through Npgsql. See stubs/veritabani.sh.
using System.Data.Common;
using Npgsql;
using NpgsqlTypes;

namespace System.Data.SqlClient
{
    class SqlConnection : IDisposable
    {
        internal readonly NpgsqlConnection Baglanti;

        // Read as SQL Server's connection string: data source "." is this machine's PostgreSQL
        // over its local socket, where the user who runs the program logs in (integrated security).
        public SqlConnection(string baglantiCumlesi)
        {
            var sqlServer = new DbConnectionStringBuilder { ConnectionString = baglantiCumlesi };
            string kaynak = (string)sqlServer["data source"];
            var postgre = new NpgsqlConnectionStringBuilder
            {
                Host = kaynak == "." ? "/var/run/postgresql" : kaynak,
                Database = (string)sqlServer["database"],
                Username = Environment.UserName
            };
            Baglanti = new NpgsqlConnection(postgre.ConnectionString);
        }

        public void Open() { Baglanti.Open(); }

        public void Dispose() { Baglanti.Dispose(); }
    }

    class SqlCommand
    {
        readonly NpgsqlCommand komut;

        public SqlCommand(string sql, SqlConnection baglanti)
        {
            komut = new NpgsqlCommand(sql, baglanti.Baglanti);
        }

        public NpgsqlParameterCollection Parameters { get { return komut.Parameters; } }

        // As SQL Server does, the server converts a string parameter to the column's type.
        internal NpgsqlCommand Hazirla()
        {
            foreach (NpgsqlParameter parametre in komut.Parameters)
                if (parametre.Value is string)
                    parametre.NpgsqlDbType = NpgsqlDbType.Unknown;
            return komut;
        }

        public SqlDataReader ExecuteReader() { return new SqlDataReader(Hazirla().ExecuteReader()); }

        public int ExecuteNonQuery() { return Hazirla().ExecuteNonQuery(); }

        public object ExecuteScalar() { return Hazirla().ExecuteScalar(); }
    }

    class SqlDataReader
    {
        readonly NpgsqlDataReader okuyucu;

        internal SqlDataReader(NpgsqlDataReader okuyucu) { this.okuyucu = okuyucu; }

        public bool Read() { return okuyucu.Read(); }

        public object this[string sutun] { get { return okuyucu[sutun]; } }

        public void Close() { okuyucu.Close(); }
    }

    class SqlDataAdapter
    {
        readonly SqlCommand komut;

        public SqlDataAdapter(SqlCommand komut) { this.komut = komut; }

        public int Fill(DataSet dataSet) { return new NpgsqlDataAdapter(komut.Hazirla()).Fill(dataSet); }
    }
}
