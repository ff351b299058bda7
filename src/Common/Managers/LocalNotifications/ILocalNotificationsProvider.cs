/*
 * Local-notification provider contract: initialize, check authorization, schedule notifications,
 * cancel one by int id or all, and read launch callback data.
 */
using System;

namespace Common.Managers.LocalNotifications
{
	public interface ILocalNotificationsProvider
	{
		void Initialize ();
		bool IsAuthorized();

		void CancelAllNotifications ();
		void CancelNotification (int id);
		
		int ScheduleNotification (string notificationId, string name, string body, DateTime time);
		
		string GetOpenedWithNotificationCallbackData();
	}
}
