/*
 * Event argument that carries one ElronexSession2, set in the constructor and read-only to other
 * classes through the private setter.
 */
using System;
using System.Windows.Forms;

namespace Elronex.Link.Sessions
{
	internal class SessionEventArgs : EventArgs
	{
		#region Public Constructors

		public SessionEventArgs( ElronexSession2 session )
			: base()
		{
			Session = session;
		}

		#endregion Public Constructors

		#region Public Properties

		public ElronexSession2 Session { get; private set; }

		#endregion Public Properties
	}
}
