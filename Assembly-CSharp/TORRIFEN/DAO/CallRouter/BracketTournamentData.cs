/*
 * A bracket tournament record with no fields beyond ReadyGoTournamentData.
 */
using System;
using System.Xml.Serialization;

namespace TORRIFEN.DAO.CallRouter
{
    [System.Serializable()]
    public class BracketTournamentData : ReadyGoTournamentData
    {}
}
