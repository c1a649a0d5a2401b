/*
 * Tests the push and device-notification layer through the app's shared App.NotificationsObject,
 * with Host standing in for the push service and the notification manager. Each test assigns its
 * own DeviceRegistered or NotificationReceived handler and registers. Host then delivers messages
 * as string dictionaries, and the test checks what reaches the handlers. Host.Notifications maps
 * notification ids to posted notifications, and Host.Shown logs each post and cancel, so
 * replacement, cancellation and badge counting can be traced. Registration must come before
 * delivery, because DeliverPush reports false once the device is unregistered.
 */
using System.Collections.Generic;
using System.Linq;
using Android;
using Android.App;
using IXDETIX.XamarinForms.Classes;
using PushSharp.Client;
using Xunit;

namespace IXDETIX.XamarinForms.Droid.Tests
{
    public class PushTests
    {
        /// <summary>
        /// One static object is shared by every test, so each test sets the handlers it checks
        /// rather than relying on earlier ones.
        /// </summary>
        static XamarinForms.Helpers.PCLNotifications Notifications => App.NotificationsObject;

        [Fact]
        public void RegisterHandsTheIdToTheAppAndUnregisterStopsMessages()
        {
            TestDevice.Start();
            var ids = new List<string>();
            var received = new List<NotificationPackage>();
            Notifications.DeviceRegistered = ids.Add;
            Notifications.NotificationReceived = received.Add;

            // Registering calls DeviceRegistered once with a non-empty id.
            Notifications.RegisterDevice();
            Assert.Single(ids);
            Assert.False(string.IsNullOrEmpty(ids[0]));
            // DeliverPush returns true when the message was handed to the app.
            Assert.True(Host.DeliverPush(new Dictionary<string, string> { ["alert"] = "one" }));
            Assert.Single(received);

            Notifications.UnRegisterDevice();
            // After unregistering, delivery is refused and NotificationReceived is not called.
            Assert.False(Host.DeliverPush(new Dictionary<string, string> { ["alert"] = "two" }));
            Assert.Single(received);

            Notifications.RegisterDevice();
            Assert.Equal(2, ids.Count);
            // Each registration yields a fresh id.
            Assert.NotEqual(ids[0], ids[1]);

            // Without a DeviceRegistered handler the id is just logged.
            Notifications.DeviceRegistered = null;
            // Must not throw with no handler assigned.
            Notifications.RegisterDevice();
        }

        [Fact]
        public void PushMessageFillsThePackageWithKeysInAnyCase()
        {
            TestDevice.Start();
            var received = new List<NotificationPackage>();
            Notifications.NotificationReceived = received.Add;
            Notifications.RegisterDevice();

            Assert.True(Host.DeliverPush(new Dictionary<string, string>
            {
                ["ALERT"] = "New work order", ["Badge"] = "3", ["o"] = "org7", ["T"] = "review", ["i"] = "W-42", ["U"] = "user9", ["other"] = "x"
            }));
            // Keys match without regard to case: "ALERT" fills Alert, "o" OrganizationID, "T"
            // Task, "i" WorkID and "U" UserID. Unknown keys such as "other" are dropped.
            var p = Assert.Single(received);
            Assert.Equal("New work order", p.Alert);
            Assert.Equal("3", p.Badge);
            Assert.Equal("org7", p.OrganizationID);
            Assert.Equal("review", p.Task);
            Assert.Equal("W-42", p.WorkID);
            Assert.Equal("user9", p.UserID);

            // A message with none of the keys still reaches the app, with an empty package.
            Host.DeliverPush(new Dictionary<string, string> { ["other"] = "x" });
            Assert.Equal(2, received.Count);
            Assert.Null(received[1].Alert);
        }

        [Fact]
        public void DeviceNotificationReplacesTheOneBeforeAndOpensMainActivity()
        {
            TestDevice.Start();
            Notifications.ShowDeviceNotification("Title 1", "First");
            Notifications.ShowDeviceNotification("Title 2", "Second");

            // Both calls post under the same id 52273, so the second replaces the first and only
            // one entry remains.
            var n = Assert.Single(Host.Notifications).Value;
            Assert.Equal(52273, Host.Notifications.Keys.Single());
            Assert.Equal("Title 2", n.Title);
            Assert.Equal("Second", n.Text);
            // AutoCancel dismisses the notification when it is tapped, and its content intent
            // opens MainActivity.
            Assert.True(n.Flags.HasFlag(NotificationFlags.AutoCancel));
            Assert.Equal(typeof(MainActivity).FullName, n.ContentIntent.Intent.Component.ClassName);
            // Host.Shown still records both posts in order, even though only the last one is kept.
            Assert.Equal(new[] { "Notification 52273: Title 1 | First", "Notification 52273: Title 2 | Second" }, Host.Shown.Where(l => l.StartsWith("Notification")));
        }

        [Fact]
        public void BadgeShowsAtMostFourDetailLinesAndZeroClearsIt()
        {
            TestDevice.Start();
            Notifications.ShowDeviceNotification("Single", "kept");
            Notifications.SetBadgeNumber(6, "6 new orders", new List<string> { "a", "b", "c", "d", "e", "f" });

            // The badge uses id 0, separate from the 52273 device notification.
            var n = Host.Notifications[0];
            Assert.Equal("6 new orders", n.Title);
            Assert.Equal("Click to view", n.Text);
            // Six detail lines are capped to the first four, and the summary counts the rest: 6 −
            // 4 = 2 gives "+2 more".
            Assert.Equal(new[] { "a", "b", "c", "d" }, n.Lines);
            Assert.Equal("+2 more", n.Summary);
            Assert.Equal(typeof(MainActivity).FullName, n.ContentIntent.Intent.Component.ClassName);

            Notifications.SetBadgeNumber(2, "2 new orders", new List<string> { "a", "b" });
            Assert.Equal(new[] { "a", "b" }, Host.Notifications[0].Lines);
            // With four lines or fewer there is no summary.
            Assert.Null(Host.Notifications[0].Summary);

            Notifications.SetBadgeNumber(0, "", new List<string>());
            // A count of zero cancels notification 0 and leaves the device notification 52273 in
            // place.
            Assert.False(Host.Notifications.ContainsKey(0));
            Assert.Contains("Notification 0 cancelled", Host.Shown);
            Assert.True(Host.Notifications.ContainsKey(52273));
        }

        [Fact]
        public void IncrementCountsUpFromTheSetBadgeAndClearBadgeCancelsIt()
        {
            var activity = TestDevice.Start();
            Notifications.SetBadgeNumber(3, "3 new orders", new List<string> { "a" });
            Notifications.IncrementBadgeNumber();

            var n = Host.Notifications[0];
            // Incrementing reads the last set count, 3, and posts 4 under a fixed title.
            Assert.Equal(4, n.Number);
            Assert.Equal("Skender", n.Title);
            Assert.Contains("Notification 0: Skender | #4", Host.Shown);

            Notifications.SetBadgeNumber(0, "", new List<string>());
            Notifications.IncrementBadgeNumber();
            // After the count was set to zero, incrementing starts again at 1.
            Assert.Equal(1, Host.Notifications[0].Number);

            activity.ClearBadge();
            // ClearBadge leaves no notification posted.
            Assert.Empty(Host.Notifications);
        }

        [Fact]
        public void StartChecksPassForTheDeclaredReceiverAndService()
        {
            var activity = TestDevice.Start();
            // The test has no assertions: it passes as long as neither check throws for this
            // activity.
            PushClient.CheckDevice(activity);
            PushClient.CheckManifest(activity);
        }
    }
}
