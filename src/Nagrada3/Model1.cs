/*
 * Maps the tables that Карточка reads and writes to entity classes for an Entity Framework context
 * that uses the connection named Model1. The classes carry only keys and plain ID columns, with no
 * navigations, so a relation such as a card row's Client_Rid is followed by querying the other set
 * for that value. Several of these tables are also mapped by ContextIdentity with other columns;
 * each context tracks its own objects.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace Ent
{
    /// <summary>
    /// Картотека награждаемых; строка подключения "Model1" из App.config.
    /// </summary>
    public class Model1 : DbContext
    {
        /// <summary>
        /// Entity Framework must find a connection string named Model1 in the configuration file.
        /// </summary>
        public Model1()
            : base("name=Model1")
        {
        }

        public virtual DbSet<O_Client> O_Client { get; set; }
        public virtual DbSet<O_Uchkarta> O_Uchkarta { get; set; }
        public virtual DbSet<O_Representation> O_Representation { get; set; }
        public virtual DbSet<O_RepresentationPoint> O_RepresentationPoint { get; set; }
        public virtual DbSet<M_MunObr> M_MunObr { get; set; }
        public virtual DbSet<M_Nagr> M_Nagr { get; set; }
        public virtual DbSet<M_OrgPower> M_OrgPower { get; set; }
        public virtual DbSet<O_Factory> O_Factory { get; set; }
        public virtual DbSet<M_Territory> M_Territory { get; set; }
    }

    // TABLE O_Client --------------------
    [Table("O_Client")]
    public class O_Client
    {
        [Key]
        public Guid Client_RID { get; set; }
        public string FstName { get; set; }
        public string Name { get; set; }
        public string SecName { get; set; }
        public DateTime? Birthday { get; set; }
        /// <summary>
        /// Nullable, so a client may have no territory; Карточка stores null when no territory is
        /// chosen.
        /// </summary>
        public Guid? M_TerritoryID { get; set; }
    }

    // TABLE O_Uchkarta ------------------
    [Table("O_Uchkarta")]
    public class O_Uchkarta
    {
        [Key]
        public Guid O_UchKartaID { get; set; }
        /// <summary>
        /// Holds the O_Client key of the card's owner; Карточка loads a client's rows by comparing
        /// it with Client_RID.
        /// </summary>
        public Guid Client_Rid { get; set; }
        /// <summary>
        /// A non-nullable int, so a new row keeps 0 unless it is set; Карточка sets it to the first
        /// award in name order when there is one.
        /// </summary>
        public int M_NagrID { get; set; }
        public DateTime? DateUkaz { get; set; }
        public string NumUkaz { get; set; }
        /// <summary>
        /// O_FactoryID and M_OrgPowerID are nullable, so a row may name no O_Factory or M_OrgPower
        /// row.
        /// </summary>
        public Guid? O_FactoryID { get; set; }
        public int? M_OrgPowerID { get; set; }
        public bool IsRuk { get; set; }
        public bool Otkaz { get; set; }
    }

    // TABLE O_Representation ------------
    [Table("O_Representation")]
    public class O_Representation
    {
        [Key]
        public Guid O_RepresentationID { get; set; }
        public Guid Client_Rid { get; set; }
        public Guid? O_FactoryID { get; set; }
    }

    // TABLE O_RepresentationPoint -------
    [Table("O_RepresentationPoint")]
    public class O_RepresentationPoint
    {
        [Key]
        public Guid O_RepresentationPointID { get; set; }
        /// <summary>
        /// Links a point to its O_Representation only by this key value.
        /// </summary>
        public Guid O_RepresentationID { get; set; }
    }

    // TABLE M_MunObr --------------------
    [Table("M_MunObr")]
    public class M_MunObr
    {
        [Key]
        public Guid M_MunObrID { get; set; }
        public Guid? IDParent { get; set; }
        public string Name { get; set; }
        public int? CountPeople { get; set; }
        public int? Order { get; set; }
    }

    // TABLE M_Nagr ----------------------
    [Table("M_Nagr")]
    public class M_Nagr
    {
        /// <summary>
        /// Keys of M_Nagr and M_OrgPower are not database-generated; Карточка reads these rows as
        /// the lookup lists of its grid.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Key]
        public int M_NagrID { get; set; }
        public string Name { get; set; }
        public int M_NagrVidID { get; set; }
    }

    // TABLE M_OrgPower ------------------
    [Table("M_OrgPower")]
    public class M_OrgPower
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Key]
        public int M_OrgPowerID { get; set; }
        public string Name { get; set; }
    }

    // TABLE O_Factory -------------------
    [Table("O_Factory")]
    public class O_Factory
    {
        [Key]
        public Guid O_FactoryID { get; set; }
        public string Name { get; set; }
    }

    // TABLE M_Territory -----------------
    [Table("M_Territory")]
    public class M_Territory
    {
        [Key]
        public Guid M_TerritoryID { get; set; }
        /// <summary>
        /// Only Name_Ip is mapped beside the key; Карточка shows it as the territory's name.
        /// </summary>
        public string Name_Ip { get; set; }
    }
}
