/*
 * Maps two database tables to classes through Entity Framework data annotations. The key values
 * are written by the application, not generated by the database. DBIDTEXT uses a two-column
 * composite key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace Nagrada3
{
    // TABLE DBID ------------------------
    [Table("DBID")]
    public class DBID
    {
        /// <summary>
        /// The property is named DBID1 because C# forbids a member with the same name as its type.
        /// Column maps it back to DBID.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.DatabaseGenerated(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None)]
        [Key]
        [Column("DBID")]
        public Int16 DBID1 { get; set; }
    }

    // TABLE DBIDTEXT --------------------
    [Table("DBIDTEXT")]
    public class DBIDTEXT
    {
        /// <summary>
        /// Order=0 makes DBID the first part of the composite key. A row is identified only by this
        /// DBID together with its text.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.DatabaseGenerated(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None)]
        [Key]
        [Column(Order=0)]
        public Int32 DBID { get; set; }

        [Key]
        [Column("DBIDTEXT",Order=1)]
        [StringLength(50)]
        public string DBIDTEXT1 { get; set; }
    }
}
