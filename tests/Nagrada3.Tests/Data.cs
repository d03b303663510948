/*
 * Static helpers that each insert one row for a test, save it at once and return its key.
 * Territory, award and factory rows go through a new ContextIdentity; people and award records go
 * through the Model1 from utils.get_context(). Because every call saves before returning, the
 * tests can chain calls and pass keys along, such as a territory key into Person or a person and
 * award into Card.
 */
using System;
using Ent;
using nagrada3_vs2010net4cs.Universal_Tables;

namespace Nagrada3.Tests
{
    /// <summary>Rows for the tests, written through the program's own contexts.</summary>
    static class Data
    {
        public static Guid Territory(string name)
        {
            ContextIdentity context = new ContextIdentity();
            // ParentID and M_TerVidID are the same for every territory made here; only the name
            // and a new key vary.
            M_TerritoryIdentity t = new M_TerritoryIdentity { M_TerritoryID = Guid.NewGuid(), Name_Ip = name, M_TerVidID = 2, ParentID = new Guid("5e0b8a1c-3f6d-4b4a-9c2e-7d1f00000001") };
            context.M_Territory.Add(t);
            context.SaveChanges();
            return t.M_TerritoryID;
        }

        /// <summary>
        /// The caller chooses the key and gets it back unchanged; vid sets both M_NagrUchID and
        /// M_NagrVidID, so Nagr(2, ..., 2) gives an award of kind 2.
        /// </summary>
        public static int Nagr(int id, string name, int vid = 1)
        {
            ContextIdentity context = new ContextIdentity();
            context.M_Nagr.Add(new M_NagrIdentity { M_NagrID = id, Name = name, M_NagrUchID = vid, M_NagrKatID = 1, M_NagrVidID = vid, M_NagrVidRealizID = 1 });
            context.SaveChanges();
            return id;
        }

        public static Guid Factory(string name, Guid territory)
        {
            ContextIdentity context = new ContextIdentity();
            O_FactoryIdentity f = new O_FactoryIdentity { O_FactoryID = Guid.NewGuid(), Name = name, M_TerritoryID = territory, M_SferaDeyatID = 1 };
            context.O_Factory.Add(f);
            context.SaveChanges();
            return f.O_FactoryID;
        }

        public static Guid Person(string surname, Guid? territory = null)
        {
            Model1 context = utils.get_context();
            // Given name and patronymic are fixed, so every person's full name reads as the
            // surname followed by "Иван Иванович", which the list tests compare against.
            O_Client c = new O_Client { Client_RID = Guid.NewGuid(), FstName = surname, Name = "Иван", SecName = "Иванович", M_TerritoryID = territory };
            context.O_Client.Add(c);
            context.SaveChanges();
            return c.Client_RID;
        }

        public static Guid Card(Guid client, int nagr, DateTime? date, int? orgpower = null, bool ruk = false, bool otkaz = false, Guid? factory = null)
        {
            Model1 context = utils.get_context();
            // The decree number is always "12"; date, authority, head flag, refusal and factory
            // come from the arguments.
            O_Uchkarta u = new O_Uchkarta { O_UchKartaID = Guid.NewGuid(), Client_Rid = client, M_NagrID = nagr, DateUkaz = date, NumUkaz = "12", M_OrgPowerID = orgpower, IsRuk = ruk, Otkaz = otkaz, O_FactoryID = factory };
            context.O_Uchkarta.Add(u);
            context.SaveChanges();
            return u.O_UchKartaID;
        }
    }
}
