using System;

namespace TORRIFEN.DAO.CallRouter
{
	/// <summary>
	/// Shared part of every call router result: the return code (0 is success) and the server's
	/// debug message.
	/// </summary>
	[Serializable()]
	public class Result
	{
		public int rc;

		public string dbg;
	}
}
