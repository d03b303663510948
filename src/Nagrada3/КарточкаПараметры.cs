/*
 * Declares a baseSprClass subtype that creates and holds its own O_Client instance.
 */
using System.Windows.Forms;
using Ent;
using System.Data.Entity.SqlServer;

namespace Nagrada3
{
    public class КарточкаПараметры : baseSprClass
    {
        /// <summary>
        /// Initialized per instance before the constructor body runs, so it starts non-null.
        /// </summary>
        public O_Client o_client = new O_Client();

        public КарточкаПараметры()
        {
        }
    }
}
