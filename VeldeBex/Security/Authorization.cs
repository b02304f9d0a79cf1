/*
 * Holds role-based authorization rules at two levels: static object rules per business type (get,
 * create, edit, delete) in shared allow and deny maps, and per-instance member rules for
 * properties, collections, collection columns and operations. Every check ends in IsUserInAnyRole,
 * which asks AppContext.User about each role and skips the dummy role. Type checks call
 * BusinessObjectBase.EnsureObjectRules before reading the maps; deny outranks allow, and a type
 * with no allow rule falls back to AppContext.DefaultObjectAuthorizationMode. Instance rules are
 * cleared with ClearInstanceRules and added again; a member without a rule is allowed, and a
 * read-only mark blocks property and collection edits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;

namespace VeldeBex.Security
{
    /// <summary>
    /// A role that no user has: rules granted to it alone deny everyone.
    /// </summary>
    public static class DummyRole
    {
        /// <summary>
        /// IsUserInAnyRole skips this name even if a principal reports it, so a set holding only
        /// this name never matches.
        /// </summary>
        public const string RoleName = "__VeldeBexDummyRole__";
    }

    /// <summary>
    /// Gives the roles allowed to act on a module.
    /// </summary>
    public interface IModuleRightsReader
    {
        List<string> GetGetAllowedRoles(string module);
        List<string> GetCreateAllowedRoles(string module);
        List<string> GetEditAllowedRoles(string module);
        List<string> GetDeleteAllowedRoles(string module);
        List<string> GetAllRoles();
    }

    /// <summary>
    /// Authorization rules. The static members hold the object rules of each business type
    /// (get, create, edit, delete); an instance holds the member rules of one business object
    /// (properties, collections, collection columns, operations).
    /// </summary>
    public class AuthorizationRules
    {
        /// <summary>
        /// Keys the inner dictionaries of both static maps.
        /// </summary>
        private enum ObjectAction { Get, Create, Edit, Delete }

        /// <summary>
        /// Shared by all instances; every read and write, including those on _denied, is done under
        /// lock(_allowed), so one lock guards both maps.
        /// </summary>
        private static readonly Dictionary<Type, Dictionary<ObjectAction, HashSet<string>>> _allowed = new Dictionary<Type, Dictionary<ObjectAction, HashSet<string>>>();
        private static readonly Dictionary<Type, Dictionary<ObjectAction, HashSet<string>>> _denied = new Dictionary<Type, Dictionary<ObjectAction, HashSet<string>>>();

        /// <summary>
        /// Each instance map has a member name as its key and the allowed roles as its value;
        /// OrdinalIgnoreCase makes "Price" and "price" the same rule.
        /// </summary>
        private readonly Dictionary<string, HashSet<string>> _writeRules = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, HashSet<string>> _editCollectionRules = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, HashSet<string>> _addToCollectionRules = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, HashSet<string>> _deleteFromCollectionRules = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, HashSet<string>> _editColumnRules = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, HashSet<string>> _executeRules = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Null means not read-only; InstanceMarkReadOnly stores an empty string for a null reason,
        /// so the object still counts as read-only.
        /// </summary>
        private string _readOnlyReason;

        #region Type rules
        /// <summary>
        /// Repeated calls for the same type and action add roles to one set rather than replace it.
        /// </summary>
        public static void AllowGet(Type objectType, params string[] roles) { AddRule(_allowed, objectType, ObjectAction.Get, roles); }
        public static void AllowCreate(Type objectType, params string[] roles) { AddRule(_allowed, objectType, ObjectAction.Create, roles); }
        public static void AllowEdit(Type objectType, params string[] roles) { AddRule(_allowed, objectType, ObjectAction.Edit, roles); }
        public static void AllowDelete(Type objectType, params string[] roles) { AddRule(_allowed, objectType, ObjectAction.Delete, roles); }
        public static void DenyGet(Type objectType, params string[] roles) { AddRule(_denied, objectType, ObjectAction.Get, roles); }
        public static void DenyCreate(Type objectType, params string[] roles) { AddRule(_denied, objectType, ObjectAction.Create, roles); }
        public static void DenyEdit(Type objectType, params string[] roles) { AddRule(_denied, objectType, ObjectAction.Edit, roles); }
        public static void DenyDelete(Type objectType, params string[] roles) { AddRule(_denied, objectType, ObjectAction.Delete, roles); }

        public static bool CanGetObject(Type objectType) { return IsAllowed(objectType, ObjectAction.Get); }
        public static bool CanCreateObject(Type objectType) { return IsAllowed(objectType, ObjectAction.Create); }
        public static bool CanEditObject(Type objectType) { return IsAllowed(objectType, ObjectAction.Edit); }
        public static bool CanDeleteObject(Type objectType) { return IsAllowed(objectType, ObjectAction.Delete); }

        /// <summary>
        /// True when the type has any allow rule for creating objects.
        /// </summary>
        internal static bool HasCreateRule(Type objectType)
        {
            // An empty allow set still counts, because AddRule creates the set before adding any
            // roles.
            lock (_allowed)
                return _allowed.ContainsKey(objectType) && _allowed[objectType].ContainsKey(ObjectAction.Create);
        }

        /// <summary>
        /// Creates missing type and action entries even when roles is null or holds only nulls, so
        /// AllowGet(type) with no roles leaves an empty allow set that nobody passes.
        /// </summary>
        private static void AddRule(Dictionary<Type, Dictionary<ObjectAction, HashSet<string>>> rules, Type objectType, ObjectAction action, string[] roles)
        {
            lock (_allowed)
            {
                Dictionary<ObjectAction, HashSet<string>> typeRules;
                if (!rules.TryGetValue(objectType, out typeRules))
                    rules[objectType] = typeRules = new Dictionary<ObjectAction, HashSet<string>>();
                HashSet<string> set;
                if (!typeRules.TryGetValue(action, out set))
                    typeRules[action] = set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                if (roles != null)
                    set.UnionWith(roles.Where(r => r != null));
            }
        }

        /// <summary>
        /// Denied when the user has a denied role; allowed when the user has an allowed role;
        /// with no allow rule the AppContext.DefaultObjectAuthorizationMode decides.
        /// </summary>
        private static bool IsAllowed(Type objectType, ObjectAction action)
        {
            // Runs outside the lock, before the rule sets are looked up.
            VeldeBex.Core.BusinessObjectBase.EnsureObjectRules(objectType);
            HashSet<string> denied = null, allowed = null;
            lock (_allowed)
            {
                Dictionary<ObjectAction, HashSet<string>> typeRules;
                if (_denied.TryGetValue(objectType, out typeRules))
                    typeRules.TryGetValue(action, out denied);
                if (_allowed.TryGetValue(objectType, out typeRules))
                    typeRules.TryGetValue(action, out allowed);
            }
            // Deny is checked first: a user who has both a denied and an allowed role is refused.
            if (denied != null && IsUserInAnyRole(denied))
                return false;
            // Once an allow set exists, only a matching role passes. Only with no allow rule does
            // the default mode decide, and any mode other than AlwaysDeny allows. Example: with
            // only DenyEdit(type, "Clerk"), a Manager can edit through the default mode and a
            // Clerk cannot.
            if (allowed != null)
                return IsUserInAnyRole(allowed);
            return AppContext.DefaultObjectAuthorizationMode != DefaultObjectAuthorizationMode.AlwaysDeny;
        }

        /// <summary>
        /// True when the logged-in user is in one of the roles.
        /// </summary>
        public static bool IsUserInAnyRole(IEnumerable<string> roles)
        {
            IPrincipal user = AppContext.User;
            // A missing or unauthenticated user matches no set, so it is refused by allow rules
            // but also never caught by a deny rule.
            if (user == null || user.Identity == null || !user.Identity.IsAuthenticated)
                return false;
            // Matching here uses IPrincipal.IsInRole, not the case-insensitive comparer of the
            // sets.
            foreach (string role in roles)
                if (role != DummyRole.RoleName && user.IsInRole(role))
                    return true;
            return false;
        }
        #endregion

        #region Instance rules
        public void AllowWrite(string propertyName, params string[] roles) { AddRule(_writeRules, propertyName, roles); }
        /// <summary>
        /// Writes to the same map as AllowWrite, so both calls add to one set.
        /// </summary>
        public void InstanceAllowWrite(string propertyName, params string[] roles) { AddRule(_writeRules, propertyName, roles); }
        public void AllowEditCollection(string collectionName, params string[] roles) { AddRule(_editCollectionRules, collectionName, roles); }
        public void AllowAddToCollection(string collectionName, params string[] roles) { AddRule(_addToCollectionRules, collectionName, roles); }
        public void AllowDeleteFromCollection(string collectionName, params string[] roles) { AddRule(_deleteFromCollectionRules, collectionName, roles); }
        /// <summary>
        /// The key joins the two names with a dot: ("Lines", "Qty") becomes "Lines.Qty", the same
        /// key CanEditColumn builds.
        /// </summary>
        public void AllowEditColumn(string collectionName, string columnName, params string[] roles) { AddRule(_editColumnRules, collectionName + "." + columnName, roles); }
        public void AllowExecute(string operation, params string[] roles) { AddRule(_executeRules, operation, roles); }

        /// <summary>
        /// Makes the whole object read-only for the given reason.
        /// </summary>
        public void InstanceMarkReadOnly(string reason)
        {
            _readOnlyReason = reason ?? string.Empty;
        }

        public bool IsReadOnly
        {
            get { return _readOnlyReason != null; }
        }

        public string ReadOnlyReason
        {
            get { return _readOnlyReason; }
        }

        /// <summary>
        /// Drops every instance rule (before they are built again for a newly loaded object).
        /// </summary>
        public void ClearInstanceRules()
        {
            // Only the instance maps are cleared; the static type rules stay.
            _writeRules.Clear();
            _editCollectionRules.Clear();
            _addToCollectionRules.Clear();
            _deleteFromCollectionRules.Clear();
            _editColumnRules.Clear();
            _executeRules.Clear();
            _readOnlyReason = null;
        }

        /// <summary>
        /// Read-only wins over any rule; a property with no rule is writable.
        /// </summary>
        public bool CanWriteProperty(string propertyName)
        {
            if (IsReadOnly)
                return false;
            HashSet<string> roles;
            return !_writeRules.TryGetValue(propertyName, out roles) || IsUserInAnyRole(roles);
        }

        /// <summary>
        /// Every collection check below goes through this method, so read-only and the
        /// edit-collection rule gate adding, deleting and column edits.
        /// </summary>
        public bool CanEditCollection(string collectionName)
        {
            if (IsReadOnly)
                return false;
            HashSet<string> roles;
            return !_editCollectionRules.TryGetValue(collectionName, out roles) || IsUserInAnyRole(roles);
        }

        /// <summary>
        /// Needs both the edit-collection rule and the add rule. With AllowEditCollection("Lines",
        /// "Clerk") and AllowAddToCollection("Lines", "Manager"), a user who is only a Clerk can
        /// edit lines but not add them, and a user with both roles can add.
        /// </summary>
        public bool CanAddToCollection(string collectionName)
        {
            if (!CanEditCollection(collectionName))
                return false;
            HashSet<string> roles;
            return !_addToCollectionRules.TryGetValue(collectionName, out roles) || IsUserInAnyRole(roles);
        }

        /// <summary>
        /// Same two-step gate as adding, with the delete rule in the second step.
        /// </summary>
        public bool CanDeleteFromCollection(string collectionName)
        {
            if (!CanEditCollection(collectionName))
                return false;
            HashSet<string> roles;
            return !_deleteFromCollectionRules.TryGetValue(collectionName, out roles) || IsUserInAnyRole(roles);
        }

        /// <summary>
        /// A column named by AllowEditColumn is editable by its roles; any other column is
        /// editable unless the default mode denies unnamed columns.
        /// </summary>
        public bool CanEditColumn(string collectionName, string columnName, bool editableByDefault)
        {
            // The column rule overrides editableByDefault either way; the flag decides only for
            // columns without a rule.
            if (!CanEditCollection(collectionName))
                return false;
            HashSet<string> roles;
            if (_editColumnRules.TryGetValue(collectionName + "." + columnName, out roles))
                return IsUserInAnyRole(roles);
            return editableByDefault;
        }

        /// <summary>
        /// True when the operation has no rule or the user has one of its roles.
        /// </summary>
        public bool IsExecuteAllowed(string operation)
        {
            // Unlike the write and collection checks, this ignores the read-only mark.
            HashSet<string> roles;
            return !_executeRules.TryGetValue(operation, out roles) || IsUserInAnyRole(roles);
        }

        public bool IsExecuteAllowed(Enum operation)
        {
            // Uses the enum member's name, so it matches a rule added under that name in any
            // letter case.
            return IsExecuteAllowed(operation.ToString());
        }

        /// <summary>
        /// Unlike the static AddRule, this takes no lock; null roles are dropped but the key is
        /// still created, so a rule with no roles denies every user.
        /// </summary>
        private static void AddRule(Dictionary<string, HashSet<string>> rules, string key, string[] roles)
        {
            HashSet<string> set;
            if (!rules.TryGetValue(key, out set))
                rules[key] = set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (roles != null)
                set.UnionWith(roles.Where(r => r != null));
        }
        #endregion
    }
}
