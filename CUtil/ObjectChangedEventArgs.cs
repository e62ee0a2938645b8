using System;

namespace CUtil
{
	/// <summary>
	/// Arguments of the ObjectChangedEvent: which object changed which property from which value
	/// to which value.
	/// </summary>
	public class ObjectChangedEventArgs : EventArgs
	{
		private object sender;
		private string propertyName;
		private object oldValue;
		private object newValue;

		/// <summary>
		/// Creates the arguments of a change.
		/// </summary>
		/// <param name="mySender">the object whose property changed (may differ from the object raising the event)</param>
		/// <param name="myPropertyName">name of the changed property</param>
		/// <param name="myOldValue">value before the change</param>
		/// <param name="myNewValue">value after the change</param>
		public ObjectChangedEventArgs(object mySender, string myPropertyName, object myOldValue, object myNewValue)
		{
			this.sender = mySender;
			this.propertyName = myPropertyName;
			this.oldValue = myOldValue;
			this.newValue = myNewValue;
		}

		/// <summary>
		/// The object whose property changed
		/// </summary>
		public object Sender
		{
			get { return this.sender; }
		}

		/// <summary>
		/// Name of the changed property
		/// </summary>
		public string PropertyName
		{
			get { return this.propertyName; }
		}

		/// <summary>
		/// Value before the change
		/// </summary>
		public object OldValue
		{
			get { return this.oldValue; }
		}

		/// <summary>
		/// Value after the change
		/// </summary>
		public object NewValue
		{
			get { return this.newValue; }
		}
	}
}
