/*
 * Holds the two players of one bracket match, with their ids, names and scores, the match number
 * and the winner id.
 */
using System.Xml.Serialization;
using UnityEngine;

namespace TORRIFEN.DAO.CallRouter
{
    [System.Serializable()]
    public class BracketTournamentRoundScoreData
    {
        /// <summary>
        /// The int fields stay 0 when their element is absent, and the scores are kept as strings.
        /// </summary>
        [XmlElement("Number")]
        public int number = 0;
        
        [XmlElement("CsUserId1")]
        public int csUserId1 = 0;

        [XmlElement("UserName1")]
        public string username1;

        [XmlElement("Score1")]
        public string score1;
        
        [XmlElement("CsUserId2")]
        public int csUserId2 = 0;

        [XmlElement("UserName2")]
        public string username2;

        [XmlElement("Score2")]
        public string score2;

        [XmlElement("WinnerCsUserId")]
        public int  WinnerCsUserId = 0;
    }
}
