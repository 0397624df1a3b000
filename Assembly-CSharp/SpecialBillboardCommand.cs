/*
 * Runs a home-menu billboard. RunInternal creates the panel from PanelFactory, anchors it and
 * sends a promo request for the current player's segment. When that request completes,
 * LoadPromoComplete stores any response in promoAsset and starts a coroutine that waits until this
 * command's GameObject is active, then prepares the promo. Tournament promos get their target id
 * from an active-tournament lookup, while other types initialize the panel's promo item.
 * Subclasses share promoAsset and anchor, can pass their own promo name to LoadPromo and can
 * replace the population step.
 */
using UnityEngine;
using System.Collections;
using TORRIFEN.DAO.ProShop;

[System.Serializable]
public class SpecialBillboardCommand : TypedBaseCommand<SpecialBillboardCommand> 
{
	/// <summary>
	/// Assigned only from a successful response; otherwise it keeps its previous value, and null
	/// means no promo to show.
	/// </summary>
	public PromoAsset 	promoAsset;
	
	protected SpecialBillboardEntry specialEntry;
	
	public Transform 	anchor;
	
	private readonly string kPromoName = "Unity_Home_C";
	
	public static SpecialBillboardCommand Create(BaseCommand parent, Transform anchor)
	{
		SpecialBillboardCommand instance = TypedBaseCommand<SpecialBillboardCommand>.Create(parent);
		instance.anchor = anchor;
		return instance;
	}
	
	protected override IEnumerator RunInternal()
	{
		specialEntry = PanelFactory.Instance().CreateSpecialBillboardPanel();		
		specialEntry.Init(anchor);
		UpdatePromo();		
		// Returns at once; promo loading continues later through the request's OnComplete
		// callback.
		yield break;
	}
	
	public void UpdatePromo()
	{
		LoadPromo(kPromoName);
	}
	
	protected void LoadPromo(string promoName)
	{
		ExecuteRequestCommand cmd;
		GetPromoRequest request;
		// The request carries a single segment, the current player's.
		request = new GetPromoRequest(promoName, new PlayerSegment[] { PlayerLogic.CurrentPlayer.playerSegment });
		cmd = ExecuteRequestCommand.Create(null, request, StringTable.GetString("webrequest.gettingpromoitems"));
		cmd.allowAutoRetry = true;
		// Retries automatically and shows no failure message; a failed request simply leaves
		// promoAsset untouched.
		cmd.showFailureMessage = false;
		cmd.OnComplete += LoadPromoComplete;
		cmd.Run();
	}
	
	private void ProcessLoadedPromo(BaseCommand obj)
	{
		ExecuteRequestCommand cmd = obj as ExecuteRequestCommand;
		
		if(cmd != null && cmd.result == ExecuteRequestCommand.Result.Success)
		{
			GetPromoRequest getPromoRequest = cmd.request as GetPromoRequest;
			
			if(getPromoRequest != null && getPromoRequest.response != null)
			{
				promoAsset = getPromoRequest.response;
			}
		}		
	}
	
	protected void LoadPromoComplete(BaseCommand obj)
	{		
		ProcessLoadedPromo(obj);		
		PopulatePromoAssets();
		// The request command was created with a null parent and is destroyed here after its
		// result is read and population has started.
		obj.Destroy();
	}
	
	private void PopulatePromoAssets()
	{
		StartCoroutine(PopulatePromoAssetsAux());
	}
	
	protected virtual IEnumerator PopulatePromoAssetsAux()
	{
		if (promoAsset == null)
		{
			CrittercismTORRIFEN.LeaveBreadcrumb("promo " + kPromoName + " is either disabled or not on the server!");
			yield break;
		}
		
		// Polls once per frame until the command's GameObject is active in the hierarchy.
		while (!gameObject.activeInHierarchy)
		{
			yield return null;
		}
		
		// Driving-range promotions are shown only when JalleVia is enabled.
		if (promoAsset.mode == CourseType.DrivingRange && !JalleViaLogic.IsJalleViaEnabled())
		{
			yield break;
		}
		
		// Tournament promos only get their target id updated through LoadTourneyPromo; other types
		// initialize the panel's promo item.
		if (promoAsset.type == PromoType.Tourneys_Bracket || promoAsset.type == PromoType.Tourneys_ReadyGo)
		{
			yield return StartCoroutine(LoadTourneyPromo(promoAsset));
		}
		
		else
		{
			specialEntry.promoItem.Init(promoAsset);
		}
	}
	
	public IEnumerator LoadTourneyPromo(PromoAsset promo)
	{
		ExecuteRequestCommand erc;
		switch (promo.type)
		{
		case PromoType.Tourneys_ReadyGo:
			GetActiveReadyGoTournamentsRequest readyGoRequest = new GetActiveReadyGoTournamentsRequest();
			erc = ExecuteRequestCommand.Create(null, readyGoRequest, string.Empty);
			break;
		case PromoType.Tourneys_Bracket:
			GetActiveBracketTournamentsRequest bracketRequest = new GetActiveBracketTournamentsRequest();
			// Bracket lookups also send the active player's user id; unknown promo types end
			// without a request.
			bracketRequest.csUserId = ClientSession.instance.activePlayer.CsUserId;
			erc = ExecuteRequestCommand.Create(null, bracketRequest, string.Empty);
			break;
		default:
			yield break;
		}
		// Runs without a progress indicator or failure message.
		erc.showProgress = false;
		erc.showFailureMessage = false;
		yield return StartCoroutine(erc.RunAndWait());
		erc.Destroy();
		
		// On failure promo.target keeps whatever value the server sent.
		if (erc.result != ExecuteRequestCommand.Result.Success)
		{
			yield break;
		}
		
		// Only the first returned tournament is used: if three are active, target becomes the id
		// at index 0; an empty list leaves target unchanged.
		TORRIFEN.DAO.CallRouter.BaseTournamentData tournamentData = null;
		if (promo.type == PromoType.Tourneys_Bracket)
		{
			GetActiveBracketTournamentsRequest req = erc.request as GetActiveBracketTournamentsRequest;
			if (req.response.bracketTournamentData.Length > 0)
			{
				tournamentData = req.response.bracketTournamentData[0];
			}
		}
		else
		{
			GetActiveReadyGoTournamentsRequest req = erc.request as GetActiveReadyGoTournamentsRequest;
			if (req.response.readyGoTournamentData.Length > 0)
			{
				tournamentData = req.response.readyGoTournamentData[0];
			}
		}
		if (tournamentData != null)
		{
			promo.target = tournamentData.id;
		}
	}
	
	public void AttachButton(ClickListener click)
	{
		// Requires RunInternal to have created specialEntry.
		specialEntry.AttachButton(click);
	}
	
	protected override void OnDestroy()
	{
		if (specialEntry != null)
		{
			specialEntry.Destroy();
		}
	}
}
