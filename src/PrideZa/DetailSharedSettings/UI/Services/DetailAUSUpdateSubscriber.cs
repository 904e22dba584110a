/*
 * Forwards a change callback for the DetailAUS settings to the base subscriber.
 */
using System;
using PrideZa.DetailSharedSettings.UI.Codes;
using PrideZa.SharedSettings;

namespace PrideZa.DetailSharedSettings.UI.Services
{
    public sealed class DetailAusUpdateSubscriber(ISettings<DetailAUS> detailAusSettingsAccessor)
		: DetailUpdateSubscriberBase<DetailAUS>(detailAusSettingsAccessor), IDetailUpdateSubscriber
	{
		public override void Subscribe(Action settingsChangedAction)
		{
				// The identity selector picks the whole DetailAUS object, not one member.
				Subscribe(root => root, settingsChangedAction);
		}
	}
}
