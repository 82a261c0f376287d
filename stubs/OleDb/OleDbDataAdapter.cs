// Stand-in for System.Data.OleDb.OleDbDataAdapter (Jet provider): the framework's DbDataAdapter
// over the stand-in commands.
using System.Data.Common;

namespace OleDbSqlite
{
    public sealed class OleDbDataAdapter : DbDataAdapter
    {
        public OleDbDataAdapter()
        {
        }

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            this.SelectCommand = selectCommand;
        }
    }
}
