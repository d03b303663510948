// Part of the SQL Server stand-in: EF6 turns String.IndexOf into CHARINDEX(search, text), the
// 1-based position of search in text (0 when absent), which SQL Server's usual case-insensitive
// collation finds whatever the case. The charindex() of the SQLite library shipped here miscounts
// non-ASCII text, so this function takes its place; IdentityInsertInterceptor registers it.
using System;
using System.Data.SQLite;

namespace Stubs
{
    [SQLiteFunction(Name = "charindex", Arguments = 2, FuncType = FunctionType.Scalar)]
    public class CharIndex : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            string search = args[0] as string;
            string text = args[1] as string;
            if (search == null || text == null)
            {
                return null;
            }
            return text.IndexOf(search, StringComparison.OrdinalIgnoreCase) + 1;
        }
    }
}
