/*
 * Fetches the top shop's sale items with thumbnails, builds a flash-sales panel from them and
 * attaches it at anchor, then waits for a click and passes a Deals deep link to ClickEvent. A
 * failed request, an empty item list or rejected panel content ends the coroutine with nothing
 * raised.
 */
using System.Collections;
using UnityEngine;

public class FlashSalesBillboardCommand :
	TypedBaseCommand<FlashSalesBillboardCommand>
{
	public FlashSalesBillboardCommand() {}

	private FlashSalesBundleBillboardEntry promoBundleBillboardEntry;
	public Transform anchor;
	public System.Action<DeepLink> ClickEvent;

	public static FlashSalesBillboardCommand Create(BaseCommand parent,
		Transform anchor)
	{
		FlashSalesBillboardCommand c = Create(parent);
		c.anchor = anchor;
		return c;
	}

	protected override IEnumerator RunInternal()
	{
		ItemListResponse itemListResponse;

		GetItemsByCategoryRequest itemCategoryRequest = new GetItemsByCategoryRequest();
		itemCategoryRequest.itemCategory =
			TORRIFEN.DAO.ProShop.ItemCategory.Sales;
		itemCategoryRequest.topshop = true;
		itemCategoryRequest.thumbnails = true;

		ExecuteRequestCommand erc =
			ExecuteRequestCommand.Create(null,
				itemCategoryRequest, string.Empty);
		erc.showProgress = false;
		yield return StartCoroutine(erc.RunAndWait());
		erc.Destroy();

		// The result is tested first so the response is read only after a successful request, and
		// itemList is null-checked before its items are counted.
		if (erc.result != ExecuteRequestCommand.Result.Success ||
			itemCategoryRequest.response.itemList == null ||
			itemCategoryRequest.response.itemList.items.Length <= 0)
		{
			yield break;
		}

		itemListResponse = itemCategoryRequest.response;
		promoBundleBillboardEntry = PanelFactory.Instance().CreateFlashSalesPanel();
		promoBundleBillboardEntry.gameObject.SetActive(false);

		if (!promoBundleBillboardEntry.SetPanelContent(itemListResponse.itemList))
		{
			// failed to create panel
			yield break;
		}

		promoBundleBillboardEntry.Init(anchor);
		ClickListener click = new ClickListener();
		promoBundleBillboardEntry.AttachButton(click);
		// Resumes only once the click listener's enumeration finishes.
		yield return StartCoroutine(click);

		ClickEvent(new ProShopDeepLink(TopShopCommand.TopShopDeepLink.Deals));
	}

	protected override void OnDestroy()
	{
		// The panel field stays null when the coroutine stopped before creating it.
		if (promoBundleBillboardEntry != null)
		{
			promoBundleBillboardEntry.Destroy();
		}
	}
}
