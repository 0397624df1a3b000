/*
 * Declares two contracts: one draws an inbox item onto a spinner-and-scratch panel, and one
 * exposes a pack's read-only count and color string.
 */
namespace TORRIFEN.DAO.GameServer.Interfaces {
	public interface IItemInboxCustomDisplay {
		void Render(SpinnerAndScratchPanel spinnerAndScratchPanel, ItemInboxServerGameEntity itemInboxServerGameEntity);
	}

    public interface IItemInboxPackComponentData {
		int Count { get; }

		string PackColor { get; }
	}
}
