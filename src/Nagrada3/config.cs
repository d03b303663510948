/*
 * Holds a from/to date pair. Both fields start at the local time the instance is created, read
 * separately.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;
using NodaTime;
using LinqKit;
using NodaTime.Text;

namespace Nagrada3
{
    public class Отчетыпараметры
    {
        public DateTime from = DateTime.Now;
        public DateTime to = DateTime.Now;
    }
}
