namespace TORRIFEN.DAO.CallRouter
{
	/// <summary>
	/// An asset a country club can put on its courses, such as a tee marker.
	/// </summary>
	public class CCAsset
	{
	}
}
