/*
 * Declares a class holding only one public integer field, with no methods.
 */
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Data.SqlClient;

namespace Nagrada3
{
    public class O_ClientLink
    {

        /// <summary>
        /// Defaults to zero until assigned.
        /// </summary>
        public int new_value;

  
    }

}
