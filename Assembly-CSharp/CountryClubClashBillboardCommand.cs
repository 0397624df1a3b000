using UnityEngine;
using System.Collections;

/// <summary>
/// This command sets up the UI for the CountryClubClash billboard, You must set some variables. 
/// anchor = the transform of the GameObject you would like to parent this billboard too
/// </summary>
public class CountryClubClashBillboardCommand : TypedBaseCommand<CountryClubClashBillboardCommand> 
{
		private CountryClubClashBillboardEntry ccClashEntry;
		private TORRIFEN.DAO.CallRouter.CountryClubEvent eventData;

		public Transform anchor;
		
		/// <summary>
		/// anchor becomes the parent of the billboard panel when the command runs.
		/// </summary>
		public static CountryClubClashBillboardCommand Create(BaseCommand parent, Transform anchor, TORRIFEN.DAO.CallRouter.CountryClubEvent eventData) 
		{
			CountryClubClashBillboardCommand thisCommand = TypedBaseCommand<CountryClubClashBillboardCommand>.Create(parent);		

			thisCommand.eventData = eventData;
			thisCommand.anchor = anchor;
			return thisCommand;
		}

		protected override IEnumerator RunInternal () 
		{
				ccClashEntry = PanelFactory.Instance().CreateCountryClubClashHomePanel();
				ccClashEntry.Init(this.anchor);
				
				// Counts down from eventData.timeToEnd, while TimeExpired compares DateTime.Now to
				// eventData.endDate, so the label and TimeExpired can disagree if the two values
				// do not match.
				ccClashEntry.timerLabel.InitAndStartTimer(eventData.timeToEnd); 
				yield break;
		}

		public bool TimeExpired() 
		{
			return System.DateTime.Now >= eventData.endDate;
		}

		public void AttachButton (ClickListener click)
		{
			// ccClashEntry is only set in RunInternal, so call this after the command has run.
			ccClashEntry.AttachButton(click);
		}
		
		protected override void OnDestroy(){
				// The panel exists only if RunInternal ran, so destroying the command before then
				// must skip it.
				if(ccClashEntry != null)
				{
					ccClashEntry.Destroy();
				}
		}
}
