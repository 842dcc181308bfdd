/*
 * Checks NotificationCenter on fresh instances rather than on defaultCenter; First and Second log
 * each call to heard, in order.
 */
using System.Collections.Generic;
using Xunit;

public class NotificationCenterTests
{
	readonly List<string> heard = new List<string>();

	void First(Notification note) { heard.Add("first " + note.type); }
	void Second(Notification note) { heard.Add("second " + note.type); }

	[Fact]
	public void CallsTheListenersOfTheTypeUntilRemovedWithANewDelegate()
	{
		NotificationCenter center = new NotificationCenter();
		center.addListener(First, NotificationTypes.oncoinpicked);
		center.addListener(Second, NotificationTypes.oncoinpicked);
		center.addListener(First, NotificationTypes.onplayerdie);

		center.postNotification(new Notification(NotificationTypes.oncoinpicked));
		// A new delegate for the same method of the same object equals the one added, so removal
		// works. First stays on onplayerdie, which is never posted.
		center.removeListener(new OnNotificationDelegate(this.First), NotificationTypes.oncoinpicked);
		center.postNotification(new Notification(NotificationTypes.oncoinpicked));

		Assert.Equal(new[] { "first oncoinpicked", "second oncoinpicked", "second oncoinpicked" }, heard);
	}

	[Fact]
	public void AListenerMayAddAndRemoveListenersWhileANoteIsPosted()
	{
		NotificationCenter center = new NotificationCenter();
		OnNotificationDelegate once = null;
		once = note => { heard.Add("once"); center.removeListener(once, note.type); center.addListener(Second, note.type); };
		center.addListener(once, NotificationTypes.onstartlevel);
		center.addListener(First, NotificationTypes.onstartlevel);

		center.postNotification(new Notification(NotificationTypes.onstartlevel));
		center.postNotification(new Notification(NotificationTypes.onstartlevel));

		// During a post, First still runs after once removes itself, and Second, added during that
		// post, is first heard on the next post, after First.
		Assert.Equal(new[] { "once", "first onstartlevel", "first onstartlevel", "second onstartlevel" }, heard);
	}
}
