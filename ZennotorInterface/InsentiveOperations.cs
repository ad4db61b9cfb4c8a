/*
 * Reads and saves incentive rows, each joined to its user type so the type's names come back with
 * the incentive and fill an InsentiveDetails.
 */
using System.Collections.Generic;
using ZennotorInterface.Models;

namespace ZennotorInterface
{
    public class InsentiveOperations
    {
        public List<InsentiveDetails> GetInsentiveDetails(Database db, bool isActive)
        {
            // Selected columns without a matching InsentiveDetails property are dropped by the
            // mapping; rows come in InsentiveId order.
            return db.Query<InsentiveDetails>("SELECT i.*, t.UserType, t.ShortName, t.FullName, t.Description "
                + "FROM Insentives i JOIN UserTypes t ON t.Id = i.UserTypeId WHERE i.IsActive = @p0 ORDER BY i.InsentiveId", isActive);
        }

        /// <summary>Adds the incentive when its InsentiveId is 0, else updates it; gives its id.</summary>
        public int SaveInsentiveDetails(Database db, InsentiveDetails insentive)
        {
            if (insentive.InsentiveId == 0)
            {
                // Execute gives the new row's id as a long, narrowed here to int.
                return (int)db.Execute("INSERT INTO Insentives (AllounceType, UserTypeId, IsActive, Remark, CurrentRate, Days) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                    insentive.AllounceType, insentive.UserTypeId, insentive.IsActive, insentive.Remark, insentive.CurrentRate, insentive.Days);
            }
            // The id goes last, as @p6, after the six values being set; ModifiedDate is stamped by
            // the database.
            db.Execute("UPDATE Insentives SET AllounceType = @p0, UserTypeId = @p1, IsActive = @p2, Remark = @p3, CurrentRate = @p4, Days = @p5, ModifiedDate = NOW() WHERE InsentiveId = @p6",
                insentive.AllounceType, insentive.UserTypeId, insentive.IsActive, insentive.Remark, insentive.CurrentRate, insentive.Days, insentive.InsentiveId);
            return insentive.InsentiveId;
        }
    }
}
