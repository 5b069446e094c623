using System;

namespace hr.brarerix.mgw.client.message.wap
{
    /// <summary>
    /// Listed are all the possible actions that can be returned to the mesaging client.
    /// </summary>
	public class Action
	{
        /// <summary>
        /// The message be non-existant or unreadable.
        /// </summary>
		public static readonly Action SIGNAL_NONE = new Action("signal-none");

        /// <summary>
        /// The message may be displayed in a non-disruptive way.
        /// </summary>
        public static readonly Action SIGNAL_LOW = new Action("signal-low");

        /// <summary>
        /// The message should be displayed immediately, but not disruptively.
        /// </summary>
        public static readonly Action SIGNAL_MEDIUM = new Action("signal-medium");

        /// <summary>
        /// The message should be displayed in a disruptive way, either immediately or at the earliest user convenience
        /// </summary>
        public static readonly Action SIGNAL_HIGH = new Action("signal-high");

        /// <summary>
        /// The message should be deleted.
        /// </summary>
		public static readonly Action DELETE = new Action("delete");

        /// <summary>
        /// Instances exist only as the five static fields, because the constructor is private.
        /// </summary>
        private readonly String name;

        private Action(String name) {
			this.name = name;
		}

        /// <summary>
        /// Get the string representation.
        /// </summary>
		public override String ToString() {
			return name;
		}

        /// <summary>
        /// Returns true iff the request is of the same class and its properties are the same as this Action.
        /// </summary>
        public override Boolean Equals(Object o) {
            // Reference equality short-circuits the common case, since only the shared static
            // instances can exist.
            if (this == o) return true;
            // An exact type match is required, so a subclass instance never equals an Action even
            // with the same name.
            if (o == null || GetType() != o.GetType()) return false;

            Action action = (Action)o;

            if (!name.Equals(action.name)) return false;

            return true;
        }

        /// <summary>
        /// Gets the hash code of the object for hash table storage.
        /// </summary>
        public override int GetHashCode() {
            // Hashing the name matches Equals, so an Action works as a dictionary key.
            return name.GetHashCode();
        }
    }
}
