/*
 * Lists every user type and adds new ones.
 */
using System.Collections.Generic;
using ZennotorInterface.Models;

namespace ZennotorInterface
{
    public class UserTypeOperations
    {
        public List<UserTypes> GetUserTypes(Database db)
        {
            return db.Query<UserTypes>("SELECT * FROM UserTypes");
        }

        public bool SaveUserTypes(Database db, UserTypes userType)
        {
            // Always inserts; there is no update path.
            db.Execute("INSERT INTO UserTypes (UserType, ShortName, FullName, Description, IsActive) VALUES (@p0, @p1, @p2, @p3, @p4)",
                userType.UserType, userType.ShortName, userType.FullName, userType.Description, userType.IsActive);
            return true;
        }
    }
}
