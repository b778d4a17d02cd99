// Stand-in for the Android notifications plug-in (Area730.Notifications), which can't be had here:
// a scheduled notification is kept pending under its id and printed; nothing is ever shown.
using System;
using System.Collections.Generic;

namespace Area730.Notifications
{
    public class Notification
    {
        public int id;
        public string title, body;
        public int delayMilliseconds;
    }

    public class NotificationBuilder
    {
        readonly Notification _notification;

        public NotificationBuilder(int id, string title, string body) =>
            _notification = new Notification { id = id, title = title, body = body };

        public NotificationBuilder setDelay(int delayMilliseconds)
        {
            _notification.delayMilliseconds = delayMilliseconds;
            return this;
        }

        // How the notification looks and sounds: nothing shows it here.
        public NotificationBuilder setTicker(string ticker) => this;
        public NotificationBuilder setDefaults(int defaults) => this;
        public NotificationBuilder setAlertOnlyOnce(bool alertOnlyOnce) => this;
        public NotificationBuilder setRepeating(bool repeating) => this;
        public NotificationBuilder setAutoCancel(bool autoCancel) => this;
        public NotificationBuilder setInterval(int interval) => this;
        public NotificationBuilder setColor(string color) => this;

        public Notification build() => _notification;
    }

    public static class AndroidNotifications
    {
        public static readonly Dictionary<int, Notification> pending = new Dictionary<int, Notification>();

        public static void scheduleNotification(Notification notification)
        {
            pending[notification.id] = notification;
            Console.WriteLine("Reminder " + notification.id + " scheduled in " + notification.delayMilliseconds / 1000 + " s: "
                + notification.title + " " + notification.body);
        }

        public static void cancelNotification(int id) => pending.Remove(id);

        // Clears the notifications already shown: none is ever shown here.
        public static void clearAll() { }
    }
}
