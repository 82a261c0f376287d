using OleDbSqlite;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    /// <summary>
    /// Definition of one database column: name, type, size (0 for no size), whether it is part
    /// of the primary key and whether it may hold no value.
    /// </summary>
    internal class ColumnInformation
    {
        private string name;
        private OleDbType type;
        private int size;
        private bool isKey;
        private bool allowNull;

        public ColumnInformation(string name, OleDbType type, int size, bool isKey, bool allowNull)
        {
            this.name = name;
            this.type = type;
            this.size = size;
            this.isKey = isKey;
            this.allowNull = allowNull;
        }

        public string Name
        {
            get { return name; }
        }

        public OleDbType Type
        {
            get { return type; }
        }

        public int Size
        {
            get { return size; }
        }

        public bool IsKey
        {
            get { return isKey; }
        }

        public bool AllowNull
        {
            get { return allowNull; }
        }
    }
}
