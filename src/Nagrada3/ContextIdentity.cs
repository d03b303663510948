/*
 * Maps twelve tables to entity classes for an Entity Framework context that opens the connection
 * named ContextIdentity. The integer keys of the lookup tables are marked as not generated, so
 * code that adds such a row must set the key itself; only M_PointMarshrut takes its key from the
 * database. Foreign keys are kept as scalar properties beside their navigations, so setting the ID
 * alone relates a row. O_Uchkarta and O_Representation map nothing but their key and the
 * O_FactoryID reference.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace nagrada3_vs2010net4cs.Universal_Tables
{
    /// <summary>
    /// Справочники; строка подключения "ContextIdentity" из App.config. The navigations are not
    /// virtual: rows loaded and rows added stay of one type in the grids.
    /// </summary>
    public class ContextIdentity : DbContext
    {
        /// <summary>
        /// The name= form makes Entity Framework require a connection string of that name in the
        /// configuration file, instead of treating the text as a database name.
        /// </summary>
        public ContextIdentity()
            : base("name=ContextIdentity")
        {
        }

        /// <summary>
        /// Each set's property name differs from its entity type name; the table comes from the
        /// Table attribute on each class.
        /// </summary>
        public virtual DbSet<M_TerritoryIdentity> M_Territory { get; set; }
        public virtual DbSet<M_TerVidIdentity> M_TerVid { get; set; }
        public virtual DbSet<O_FactoryIdentity> O_Factory { get; set; }
        public virtual DbSet<M_SferaDeyatIdentity> M_SferaDeyat { get; set; }
        public virtual DbSet<M_NagrVidIdentity> M_NagrVid { get; set; }
        public virtual DbSet<M_NagrKatIdentity> M_NagrKat { get; set; }
        public virtual DbSet<M_NagrVidRealizIdentity> M_NagrVidRealiz { get; set; }
        public virtual DbSet<M_NagrUchIdentity> M_NagrUch { get; set; }
        public virtual DbSet<M_NagrIdentity> M_Nagr { get; set; }
        public virtual DbSet<M_PointMarshrutIdentity> M_PointMarshrut { get; set; }
        public virtual DbSet<O_UchkartaIdentity> O_Uchkarta { get; set; }
        public virtual DbSet<O_RepresentationIdentity> O_Representation { get; set; }
    }

    // TABLE M_Territory -----------------
    [Table("M_Territory")]
    public class M_TerritoryIdentity
    {
        [Key]
        public Guid M_TerritoryID { get; set; }
        public Guid? ParentID { get; set; }
        public bool IsMainTer { get; set; }
        public string Name_Ip { get; set; }
        public string Name_Dp { get; set; }
        public string OKATO { get; set; }
        public int? Order { get; set; }
        /// <summary>
        /// A non-nullable int, so every territory must reference an M_TerVid row and Entity
        /// Framework configures the relation as required.
        /// </summary>
        public int M_TerVidID { get; set; }
        /// <summary>
        /// ForeignKey ties this navigation to M_TerVidID above, so Entity Framework uses that
        /// column and adds no foreign key column of its own.
        /// </summary>
        [ForeignKey("M_TerVidID")]
        public M_TerVidIdentity M_TerVid { get; set; }
    }

    // TABLE M_TerVid --------------------
    [Table("M_TerVid")]
    public class M_TerVidIdentity
    {
        /// <summary>
        /// With DatabaseGeneratedOption.None the key is written as given, so an added row needs a
        /// distinct M_TerVidID from the caller; a duplicate fails at SaveChanges.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Key]
        public int M_TerVidID { get; set; }
        public string Name { get; set; }
    }

    // TABLE O_Factory -------------------
    [Table("O_Factory")]
    public class O_FactoryIdentity
    {
        [Key]
        public Guid O_FactoryID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Both references are non-nullable, so each row always carries a territory key and an
        /// M_SferaDeyat key, and both relations are required.
        /// </summary>
        public Guid M_TerritoryID { get; set; }
        [ForeignKey("M_TerritoryID")]
        public M_TerritoryIdentity M_Territory { get; set; }
        public int M_SferaDeyatID { get; set; }
        [ForeignKey("M_SferaDeyatID")]
        public M_SferaDeyatIdentity M_SferaDeyat { get; set; }
    }

    // TABLE M_SferaDeyat ----------------
    [Table("M_SferaDeyat")]
    public class M_SferaDeyatIdentity
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Key]
        public int M_SferaDeyatID { get; set; }
        public string Name { get; set; }
    }

    // TABLE M_NagrVid -------------------
    [Table("M_NagrVid")]
    public class M_NagrVidIdentity
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Key]
        public int M_NagrVidID { get; set; }
        public string Name { get; set; }
    }

    // TABLE M_NagrKat -------------------
    [Table("M_NagrKat")]
    public class M_NagrKatIdentity
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Key]
        public int M_NagrKatID { get; set; }
        public string Name { get; set; }
    }

    // TABLE M_NagrVidRealiz -------------
    [Table("M_NagrVidRealiz")]
    public class M_NagrVidRealizIdentity
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Key]
        public int M_NagrVidRealizID { get; set; }
        public string Name { get; set; }
    }

    // TABLE M_NagrUch -------------------
    [Table("M_NagrUch")]
    public class M_NagrUchIdentity
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Key]
        public int M_NagrUchID { get; set; }
        /// <summary>
        /// M_NagrVidID and IsUch are plain columns with no navigation, so no relation to M_NagrVid
        /// is configured from this class.
        /// </summary>
        public int M_NagrVidID { get; set; }
        public bool IsUch { get; set; }
        public string Name { get; set; }
    }

    // TABLE M_Nagr ----------------------
    [Table("M_Nagr")]
    public class M_NagrIdentity
    {
        /// <summary>
        /// The key is assigned by the classifier (the greatest key plus one), not by the database.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Key]
        public int M_NagrID { get; set; }
        public string Name { get; set; }
        public string Cod { get; set; }
        /// <summary>
        /// Each of the three ID and navigation pairs in this class is a required relation, because
        /// its ID is a non-nullable int.
        /// </summary>
        public int M_NagrUchID { get; set; }
        [ForeignKey("M_NagrUchID")]
        public M_NagrUchIdentity M_NagrUch { get; set; }
        /// <summary>
        /// Unlike the IDs around it, M_NagrKatID has no navigation, so no relation to M_NagrKat is
        /// configured from this class.
        /// </summary>
        public int M_NagrKatID { get; set; }
        public int M_NagrVidID { get; set; }
        [ForeignKey("M_NagrVidID")]
        public M_NagrVidIdentity M_NagrVid { get; set; }
        public int M_NagrVidRealizID { get; set; }
        [ForeignKey("M_NagrVidRealizID")]
        public M_NagrVidRealizIdentity M_NagrVidRealiz { get; set; }
    }

    // TABLE M_PointMarshrut -------------
    [Table("M_PointMarshrut")]
    public class M_PointMarshrutIdentity
    {
        /// <summary>
        /// The only Identity key here: the database assigns M_PointMarshrutID on insert and Entity
        /// Framework writes it back into the entity after SaveChanges, so a new point needs no key.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        public int M_PointMarshrutID { get; set; }
        /// <summary>
        /// Both are plain ints with no navigation; a point refers to an M_NagrVid row only by this
        /// value.
        /// </summary>
        public int M_NagrVidID { get; set; }
        public int PointGroupNumber { get; set; }
        public string Name { get; set; }
    }

    // TABLE O_Uchkarta ------------------
    [Table("O_Uchkarta")]
    public class O_UchkartaIdentity
    {
        [Key]
        public Guid O_UchKartaID { get; set; }
        /// <summary>
        /// Model1's O_Uchkarta maps the same table with more columns; this class reads and writes
        /// only the key and the nullable O_FactoryID.
        /// </summary>
        public Guid? O_FactoryID { get; set; }
    }

    // TABLE O_Representation ------------
    [Table("O_Representation")]
    public class O_RepresentationIdentity
    {
        [Key]
        public Guid O_RepresentationID { get; set; }
        /// <summary>
        /// As with O_Uchkarta above, only the key and the nullable organisation reference are
        /// mapped.
        /// </summary>
        public Guid? O_FactoryID { get; set; }
    }
}
