/*
 * Shows one club chat message with the sender's name, club title, avatar and a relative age label.
 * A coroutine recomputes the age label once a minute. Init fills the entry and starts that refresh
 * if the entry is active. OnEnable restarts the refresh, OnDisable flags it to stop, and OnDestroy
 * stops it and releases the avatar request.
 */
using TORRIFEN.DAO;

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Entry for the chat list for a country club
/// </summary>
public class CC_ChatMessageEntry : CC_SystemMessageEntry
{
    public UILabel playerName;
    public UILabel position;
    public UILabel chatMessage;
    public UILabel timeStamp;
    public UITexture profileImage;

    /// <summary>
    /// Send time of the message. GetTimeStamp subtracts it from DateTime.UtcNow, so it is treated
    /// as UTC.
    /// </summary>
    DateTime timeStampDate;
    Coroutine updateTimingRoutine;
    /// <summary>
    /// UpdateTiming checks this before each refresh. OnDisable sets it and every StartUpdateTiming
    /// call clears it.
    /// </summary>
    bool terminateNestedCoroutine;

    /// <summary>
    /// Initialize with the GetCountryClubMessagesRequest.ClubMessage data
    /// </summary>
    public void Init(GetCountryClubMessagesRequest.ClubMessage message, string avatarUrl)
    {
        this.timeStampDate = message.MessageDate;

        this.chatMessage.text = message.MessageText;
        this.playerName.text = message.UserName;
        this.position.text = message.CountryClubTitle.ToString();
        this.timeStamp.text = GetTimeStamp();

        ImageLoader.instance.Load(this, avatarUrl, profileImage, ImageLoader.Flags.None);

        // Coroutines cannot start on an inactive object, so an inactive entry gets its refresh
        // from OnEnable when it is shown.
        if (this.gameObject.activeInHierarchy) StartUpdateTiming();
    }

    void StartUpdateTiming()
    {
        terminateNestedCoroutine = false;
        updateTimingRoutine = StartCoroutine(UpdateTiming());
    }

    public void OnEnable()
    {
        StartUpdateTiming();
    }

    public void OnDisable()
    {
        terminateNestedCoroutine = true;
    }

    public void OnDestroy()
    {
        if (updateTimingRoutine != null)
            StopCoroutine(updateTimingRoutine);

        ImageLoader.instance.Remove(this);
    }

    string GetTimeStamp()
    {
        // Each unit is truncated and the largest non-zero one wins. For example, 90 minutes gives
        // days 0 and hours 1, so the hours text gets count 1 and an empty suffix. A time less than
        // a minute old, or in the future, gives the just-now text.
        TimeSpan diff = DateTime.UtcNow - timeStampDate;

        int days = (int)(diff.TotalDays);
        int hours = (int)(diff.TotalHours);
        int minutes = (int)(diff.TotalMinutes);

        if (days > 0)
            return string.Format(StringTable.GetString("CC.ChatTimingDays"), days.ToString(), days == 1 ? string.Empty : "S");
        else if (hours > 0)
            return string.Format(StringTable.GetString("CC.ChatTimingHours"), hours.ToString(), hours == 1 ? string.Empty : "S");
        else if (minutes > 0)
            return string.Format(StringTable.GetString("CC.ChatTimingMinutes"), minutes.ToString(), minutes == 1 ? string.Empty : "S");
        else
            return StringTable.GetString("CC.ChatTimingJustNow");
    }

    IEnumerator UpdateTiming()
    {
        while (true)
        {
            // The flag is only seen after the current wait ends, so a stop request can take up to
            // 60 seconds to end the loop.
            if (terminateNestedCoroutine) yield break;

            UpdateTimestamp();
            yield return new WaitForSeconds(60.0f);
        }
    }

    void UpdateTimestamp()
    {
        timeStamp.text = GetTimeStamp();
    }
}
