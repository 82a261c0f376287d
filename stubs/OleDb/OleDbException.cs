// Stand-in for System.Data.OleDb.OleDbException, OleDbError and OleDbErrorCollection: an error
// of the SQLite engine reported as one OleDb error with the same message.
using System;
using System.Collections;
using System.Data.Common;

namespace OleDbSqlite
{
    public sealed class OleDbException : DbException
    {
        private OleDbErrorCollection errors;

        public OleDbException(string message, Exception inner)
            : base(message, inner)
        {
            // The collection always holds exactly this one error. OleDb's OleDbError also gives
            // Source, SQLState and NativeError, which this stub lacks.
            errors = new OleDbErrorCollection(new OleDbError(message));
        }

        public OleDbErrorCollection Errors
        {
            get { return errors; }
        }
    }

    public sealed class OleDbError
    {
        private string message;

        internal OleDbError(string message)
        {
            this.message = message;
        }

        public string Message
        {
            get { return message; }
        }

        public override string ToString()
        {
            return message;
        }
    }

    public sealed class OleDbErrorCollection : IEnumerable
    {
        private OleDbError[] errors;

        internal OleDbErrorCollection(params OleDbError[] errors)
        {
            this.errors = errors;
        }

        public int Count
        {
            get { return errors.Length; }
        }

        public OleDbError this[int index]
        {
            get { return errors[index]; }
        }

        public IEnumerator GetEnumerator()
        {
            return errors.GetEnumerator();
        }
    }
}
