// Part of the SQL Server stand-in (SQLite through EF6): SQLite has no SET IDENTITY_INSERT, and a
// key that the program assigns needs no permission there. The statement is answered as done
// without being sent; every other command reaches SQLite as written. EF6 creates the interceptor
// from App.config before it opens a connection, so it also registers UnicodeUpper and CharIndex.
using System;
using System.Data.Common;
using System.Data.Entity.Infrastructure.Interception;
using System.Data.SQLite;

namespace Stubs
{
    public class IdentityInsertInterceptor : IDbCommandInterceptor
    {
        static IdentityInsertInterceptor()
        {
            SQLiteFunction.RegisterFunction(typeof(UnicodeUpper));
            SQLiteFunction.RegisterFunction(typeof(CharIndex));
        }

        public void NonQueryExecuting(DbCommand command, DbCommandInterceptionContext<int> interceptionContext)
        {
            if (command.CommandText.TrimStart().StartsWith("SET IDENTITY_INSERT", StringComparison.OrdinalIgnoreCase))
            {
                interceptionContext.Result = -1;
            }
        }

        public void NonQueryExecuted(DbCommand command, DbCommandInterceptionContext<int> interceptionContext)
        {
        }

        public void ReaderExecuting(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext)
        {
        }

        public void ReaderExecuted(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext)
        {
        }

        public void ScalarExecuting(DbCommand command, DbCommandInterceptionContext<object> interceptionContext)
        {
        }

        public void ScalarExecuted(DbCommand command, DbCommandInterceptionContext<object> interceptionContext)
        {
        }
    }
}
