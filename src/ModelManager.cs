/*
 * Builds the ad and "see other games" modules for the shared model manager, and keeps references
 * to them for use elsewhere.
 */
using System.Collections.Generic;

using Common.Managers;



public class ModelManager : AbstractModelManager

{
	protected override List<ModelModule> ConstructModelModules()
	{
		// Each assignment inside the list both stores the module in a field and adds it to the
		// list. The "common" key matches the context checked in MenuCanvasController.ShowAd.
		// AdWaterfallOrdersModule is only added to the list.
		return new List<ModelModule>
		{
			(this.adRequirements = new SimpleAdRequirementsModule(new List<string>
			{
				"common",
				"rewarded"
			})),
			(this.globalBanner = new GlobalBannerModule()),
			new AdWaterfallOrdersModule(),
			(this.sog = new SeeOtherGamesModule())
		};
	}

	protected override int modelVersion
	{
		get
		{
			return 0;
		}
	}



	public SimpleAdRequirementsModule adRequirements;
	public GlobalBannerModule globalBanner;
	public SeeOtherGamesModule sog;
}
