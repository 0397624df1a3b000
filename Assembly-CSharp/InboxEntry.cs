/*
 * One row in the inbox list, showing a message's title and, every frame, how long ago it arrived
 * and how long it has left. SetMessage must run before the first Update, because Update reads
 * inboxMessage, and a selection asked for there is applied in Start. Once the expiry passes, the
 * row is marked expired a single time and OnInboxMessageExpired is raised for listeners.
 */
using System;
using UnityEngine;

#pragma warning disable 0649
public class InboxEntry : MonoBehaviour
{
    public UILabel labelTitle;
    public UILabel labelTimeReceived;
    public UILabel labelTimeLeft;
    public DynamicToggle toggle;
    public bool isExpired { get; private set; }
    public InboxMessage inboxMessage { get; private set; }
    /// <summary>
    /// Starts as an empty delegate, so it can be invoked without a null check.
    /// </summary>
    public System.Action<InboxEntry> OnInboxMessageExpired = delegate { };
    private bool setAsSelected;

    public void SetMessage(InboxMessage message, bool select)
    {
        inboxMessage = message;
        labelTitle.text = !string.IsNullOrEmpty(message.title) ? message.title : StringTable.GetString("Inbox.defaultTitle");
        setAsSelected = select;
    }

    public void Start()
    {
        if (setAsSelected)
            toggle.Enable();
    }

    public void Update()
    {
        if (!inboxMessage.receiveDate.HasValue)
        {
            labelTimeReceived.gameObject.SetActive(false);
        }
        else
        {
            var receiveSpan = DateTime.UtcNow - inboxMessage.receiveDate.Value;
            // Example: 45 minutes shows 45 with an s suffix, and 90 minutes falls to the hours
            // branch as 1 with no suffix, since only values above 1 get one.
            if (receiveSpan.TotalHours < 1)
            {
                var minutes = (int)receiveSpan.TotalMinutes;
                labelTimeReceived.text = string.Format(StringTable.GetString("Inbox.timeFormatMinutes"), minutes.ToString(), minutes > 1 ? "s" : string.Empty);
            }
            else
            {
                var hours = (int)receiveSpan.TotalHours;
                labelTimeReceived.text = string.Format(StringTable.GetString("Inbox.timeFormatHours"), hours.ToString(), hours > 1 ? "s" : string.Empty);
            }
        }

        if (!inboxMessage.expireDate.HasValue)
        {
            labelTimeLeft.gameObject.SetActive(false);
        }
        else
        {
            labelTimeLeft.gameObject.SetActive(true);
            var expireSpan = inboxMessage.expireDate.Value - DateTime.UtcNow;
            if (expireSpan.TotalSeconds > 0)
            {
                if (expireSpan.TotalHours < 1)
                {
                    // Example: 45 minutes 30 seconds left shows 45m 30s, and 2.5 hours left shows
                    // 2H 30m.
                    labelTimeLeft.text = string.Format("{0}m {1}s", expireSpan.Minutes, expireSpan.Seconds);
                }
                else
                {
                    labelTimeLeft.text = string.Format("{0}H {1}m", (int)expireSpan.TotalHours, expireSpan.Minutes);
                }
            }
            else
            {
                OnExpired();
            }
        }
    }

    void OnExpired()
    {
        // Update keeps calling OnExpired every frame after expiry, so this guard raises the event
        // only once.
        if (isExpired)
            return;

        isExpired = true;
        labelTimeLeft.text = StringTable.GetString("expired");
        OnInboxMessageExpired(this);
    }
}
#pragma warning restore
