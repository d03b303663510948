// Part of the SQL Server stand-in: SQL Server's UPPER knows every alphabet, SQLite's upper()
// only ASCII, so a lookup such as Name.ToUpper() == "ДРУГИЕ" would find nothing. This function
// takes the place of SQLite's own; IdentityInsertInterceptor registers it.
using System.Data.SQLite;

namespace Stubs
{
    [SQLiteFunction(Name = "upper", Arguments = 1, FuncType = FunctionType.Scalar)]
    public class UnicodeUpper : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            string text = args[0] as string;
            return text == null ? args[0] : text.ToUpperInvariant();
        }
    }
}
