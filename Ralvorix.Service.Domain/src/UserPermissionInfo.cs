/*
 * Pairs a user id with a list of permission ids and checks whether the user holds every required
 * permission.
 */
using System.Collections.Generic;
using System.Linq;

using Ralvorix.Service.Utilities.ELinq;

namespace Ralvorix.Service.Domain
{
    public class UserPermissionInfo
    {
        private readonly int userId;
        private readonly List<int> permissionIds;

        public UserPermissionInfo(int userId, List<int> permissionIds)
        {
            this.userId = userId;
            // The list is stored as passed, not copied, so later changes to the caller's list show
            // through PermissionIds and HasAllPermissions.
            this.permissionIds = permissionIds;
        }

        public int UserId
        {
            get
            {
                return userId;
            }
        }

        public List<int> PermissionIds
        {
            get
            {
                return permissionIds;
            }
        }

        /// <summary>
        /// An empty or null requirement passes even for a user with no permissions. Otherwise
        /// Except keeps the required ids the user lacks. Example: required [1, 2] against held [2,
        /// 3] leaves [1], so the result is false; duplicates in either list make no difference.
        /// </summary>
        public bool HasAllPermissions(List<int> requiredPermissions)
        {
            if (requiredPermissions.IsNullOrEmpty())
            {
                return true;
            }

            if (PermissionIds.IsNullOrEmpty())
            {
                return false;
            }

            return !requiredPermissions.Except(PermissionIds).Any();
        }
    }
}
