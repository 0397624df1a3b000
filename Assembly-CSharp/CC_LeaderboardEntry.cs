/*
 * Fills one club leaderboard row from its data and loads the club image. The image request is
 * released when the row is destroyed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using TORRIFEN.DAO;


/// <summary>
/// Entry for the CC leaderboard list.
/// </summary>
public class CC_LeaderboardEntry : MonoBehaviour 
{
    public UILabel rank;
    public UILabel clubName;
    public UILabel level;
    public UILabel members;
    public UILabel clubXP;

    public UISprite rowTint;

    public UITexture clubImage;

    public GetCountryClubLeaderboardRequest.CountryClubLeaderboard clubData;

    public void Init( int index, GetCountryClubLeaderboardRequest.CountryClubLeaderboard board)
    {
        clubData = board;
        // Even indexes show the tint, giving alternating stripes. The same index is shown
        // unchanged as the rank.
        rowTint.gameObject.SetActive( index% 2 == 0);
        rank.text = index.ToString();
        clubName.text = board.Name;
        level.text = board.Level.ToString();
        members.text = board.MemberCount.ToString();
        clubXP.text = board.XP.ToString();

        // The request is tied to this component, which OnDestroy passes to Remove.
        ImageLoader.instance.Load(this, board.ImageUrl, clubImage, ImageLoader.Flags.SetActive);
    }

    void OnDestroy()
    {
        ImageLoader.instance.Remove(this);
    }
}
