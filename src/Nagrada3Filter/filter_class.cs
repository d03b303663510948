/*
 * A flat data row with only auto-properties and no logic. It holds names, text labels, two
 * nullable dates and ids; Client_RID, M_NagrID and M_NagrVid are non-nullable, the other ids
 * nullable.
 */
using System;

namespace Nagrada3Filter
{
    public class filter_class   
    {
        public Guid Client_RID { get; set; }
        public string FIO { get; set; }
        public string FIO1 { get; set; }
        public string nagr_name { get; set; }
        public Nullable<DateTime> DateUkaz { get; set; }
        public Nullable<DateTime> birthday { get; set; }
        public string NumUkaz { get; set; }
        public string terr { get; set; }
        public string factory_name { get; set; }
        public string orgpower_name { get; set; }
        public int M_NagrID { get; set; }
        public Nullable<Guid> O_FactoryID { get; set; }
        public Nullable<int> M_OrgPowerID { get; set; }
        public Nullable<Guid> O_UchKartaID { get; set; }
        public int M_NagrVid { get; set; }
    }
}
