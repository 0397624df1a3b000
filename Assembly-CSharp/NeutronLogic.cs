/*
 * Keeps a client-side NeutronGame model in step with server events and request responses.
 * CreateGame builds a game in the Setup state, and the Handle methods then apply joins,
 * activations, quits, kicks, property changes and the start. Actors are found by actorNum, and
 * most handlers also copy the moderator number carried by the event into the game. HandleStart
 * moves the game to Running. From then on a quitting actor stays in the list marked Left rather
 * than being removed.
 */
using System;
using System.Collections.Generic;
using TORRIFEN.DAO.GameServer;
using TORRIFEN.DAO.GameServer.Events;

public static class NeutronLogic
{
    public static void HandleJoin(NeutronGame game, JoinEvent ev)
    {
        // AddActor may reject a duplicate, but the moderator number is still taken from the event.
        NeutronLogic.AddActor(game, NeutronLogic.CreateActor(ev));
        game.moderatorActorNum = ev.moderatorActorNum;
    }

    public static void HandleJoin(NeutronGame game, JalleviaJoinEvent ev)
    {
        // Unlike the other join handler, this one leaves moderatorActorNum untouched.
        NeutronLogic.AddActor(game, NeutronLogic.CreateActor(ev));
    }

    public static void HandleActivate(NeutronGame game, ActivateEvent ev)
    {
        NeutronActor neutronActor = NeutronLogic.FindActorByNum(game, ev.sourceActorNum);
        if (neutronActor == null)
        {
            NeutronLogic.LogError("Received activate for unknown actor: " + ev.sourceActorNum);
            return;
        }
        // The actor's stored properties and revision are kept, so a reactivated actor resumes with
        // its earlier data.
        neutronActor.isInvited = ev.isInvited;
        neutronActor.state = NeutronActorState.Active;
        game.moderatorActorNum = ev.moderatorActorNum;
    }

    public static void HandleDeactivate(NeutronGame game, DeactivateEvent ev)
    {
        NeutronActor neutronActor = NeutronLogic.FindActorByNum(game, ev.sourceActorNum);
        if (neutronActor == null)
        {
            NeutronLogic.LogError("Received deactivate for unknown actor: " + ev.sourceActorNum);
            return;
        }
        neutronActor.state = NeutronActorState.Inactive;
        game.moderatorActorNum = ev.moderatorActorNum;
    }

    public static void HandleQuit(NeutronGame game, QuitEvent ev)
    {
        NeutronActor neutronActor = NeutronLogic.FindActorByNum(game, ev.sourceActorNum);
        if (neutronActor == null)
        {
            NeutronLogic.LogError("Received quit for unknown actor: " + ev.sourceActorNum);
            return;
        }
        neutronActor.state = NeutronActorState.Left;
        // Only during Setup is the actor dropped from the list. Once running, it stays, so later
        // lookups by actorNum still find it with state Left.
        if (game.state == NeutronGameState.Setup)
        {
            NeutronLogic.RemoveActor(game, neutronActor);
        }
        game.moderatorActorNum = ev.moderatorActorNum;
    }

    public static void HandlePropertyChanged(NeutronGame game, PropertyChangedEvent e)
    {
        if (e.channelType != NeutronChannelType.InGame)
        {
            NeutronLogic.LogWarning("Ignoring property change with unexpected channel type: " + e.channelType);
            return;
        }
        NeutronActor neutronActor = NeutronLogic.FindActorByNum(game, e.sourceActorNum);
        if (neutronActor == null)
        {
            NeutronLogic.LogWarning("Ignoring property change for unknown actor num: " + e.sourceActorNum);
            return;
        }
        // A revision of 0 skips the ordering check. For example, with a stored revision of 5, an
        // event with 5 is ignored, 6 is applied and stored, and 0 is applied while 5 stays stored.
        if (e.revision != 0 && neutronActor.revision >= e.revision)
        {
            NeutronLogic.LogWarning("Ignoring property change with old revision: " + e.revision);
            return;
        }
        // A full snapshot replaces all properties, while a diff only overwrites or adds the listed
        // keys.
        if (!e.isDiff)
        {
            neutronActor.properties.Clear();
        }
        foreach (KeyValuePair<string, string> pair in e.data)
        {
            NeutronLogic.Log(string.Format("Property change: {0}: {1}={2}", neutronActor, pair.Key, pair.Value));
            neutronActor.properties[pair.Key] = pair.Value;
        }
        if (e.revision != 0)
        {
            neutronActor.revision = e.revision;
        }
    }

    public static void HandleStart(NeutronGame game, StartEvent ev)
    {
        game.state = NeutronGameState.Running;
        // Start data is merged into game.properties without clearing existing keys.
        NeutronLogic.UpdateGameProperties(game, ev.data);
    }

    /// <summary>
    /// Actors go through AddActor, so a repeated actorNum in the response is logged and skipped.
    /// </summary>
    public static NeutronGame CreateGame(OpenGameRequest.Response response)
    {
        NeutronGame neutronGame = new NeutronGame();
        neutronGame.minAS = response.minAS;
        neutronGame.maxAS = response.maxAS;
        neutronGame.moderatorActorNum = response.moderator;
        neutronGame.name = response.name;
        neutronGame.pool = response.pool;
        neutronGame.reservedSlots = response.reservedSlots;
        neutronGame.state = NeutronGameState.Setup;
        foreach (NeutronActorData actorData in response.actors)
        {
            NeutronLogic.AddActor(neutronGame, NeutronLogic.CreateActor(actorData));
        }
        return neutronGame;
    }

    public static NeutronGame CreateGame(ActivateRequest.Response response)
    {
        NeutronGame neutronGame = new NeutronGame();
        // Must run before the state is set, because UpdateGame does not touch state and the game
        // starts with no actors to prune.
        NeutronLogic.UpdateGame(neutronGame, response);
        neutronGame.state = NeutronGameState.Setup;
        return neutronGame;
    }

    /// <summary>
    /// Reconciles an existing game with a fresh snapshot and leaves its state unchanged.
    /// </summary>
    public static void HandleActivate(NeutronGame game, ActivateRequest.Response response)
    {
        NeutronLogic.UpdateGame(game, response);
    }

    private static void UpdateGame(NeutronGame game, ActivateRequest.Response response)
    {
        game.minAS = response.minAS;
        game.maxAS = response.maxAS;
        game.moderatorActorNum = response.moderator;
        game.name = response.name;
        game.pool = response.pool;
        game.reservedSlots = response.reservedSlots;
        // Iterates backwards so that RemoveAt does not shift unvisited entries. Any actor the
        // response has no data for is dropped.
        for (int i = game.actors.Count - 1; i >= 0; i--)
        {
            if (response.FindActorDataByActorNum(game.actors[i].actorNum) == null)
            {
                game.actors.RemoveAt(i);
            }
        }
        // Existing actors are updated in place, which keeps their object identity and properties.
        // Only unknown actorNums get new objects.
        foreach (NeutronActorData actorData in response.actors)
        {
            NeutronActor neutronActor = NeutronLogic.FindActorByNum(game, actorData.actorNum);
            if (neutronActor == null)
            {
                game.actors.Add(NeutronLogic.CreateActor(actorData));
            }
            else
            {
                NeutronLogic.UpdateActor(neutronActor, actorData);
            }
        }
    }

    private static NeutronActor CreateActor(NeutronActorData actorData)
    {
        NeutronActor neutronActor = new NeutronActor();
        NeutronLogic.UpdateActor(neutronActor, actorData);
        return neutronActor;
    }

    /// <summary>
    /// Overwrites revision from the snapshot, so later property events are compared against this
    /// value. Properties and jalleViaState are not touched.
    /// </summary>
    private static void UpdateActor(NeutronActor actor, NeutronActorData actorData)
    {
        actor.actorNum = actorData.actorNum;
        actor.equipState = actorData.equipping;
        actor.isInvited = actorData.isInvited;
        actor.revision = actorData.revision;
        actor.state = actorData.state;
        actor.userId = actorData.userId;
        actor.username = actorData.username;
    }

    public static NeutronActor CreateActor(JoinEvent ev)
    {
        // equipState and revision keep their defaults, so the first property change with any
        // nonzero revision is accepted.
        return new NeutronActor
        {
            actorNum = ev.sourceActorNum,
            state = ev.status,
            userId = ev.userId,
            username = ev.username,
            isInvited = ev.isInvited
        };
    }

    /// <summary>
    /// This sets jalleViaState rather than state, and leaves isInvited at its default.
    /// </summary>
    public static NeutronActor CreateActor(JalleviaJoinEvent ev)
    {
        return new NeutronActor
        {
            actorNum = ev.gsActorNr,
            jalleViaState = ev.playerState,
            userId = ev.userId,
            username = ev.username
        };
    }

    /// <summary>
    /// Linear search that returns the first actor with the number, or null if none matches.
    /// </summary>
    public static NeutronActor FindActorByNum(NeutronGame game, int actorNum)
    {
        for (int i = 0; i < game.actors.Count; i++)
        {
            if (game.actors[i].actorNum == actorNum)
            {
                return game.actors[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Uses string value equality, and a null userId matches the first actor whose userId is null.
    /// </summary>
    public static NeutronActor FindActorByUserId(NeutronGame game, string userId)
    {
        for (int i = 0; i < game.actors.Count; i++)
        {
            if (game.actors[i].userId == userId)
            {
                return game.actors[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Same match rule as FindActorByUserId, but it returns the position, or -1 when no actor
    /// matches.
    /// </summary>
    public static int FindActorIndexByUserId(NeutronGame game, string userId)
    {
        for (int i = 0; i < game.actors.Count; i++)
        {
            if (game.actors[i].userId == userId)
            {
                return i;
            }
        }
        return -1;
    }

    public static void AddActor(NeutronGame game, NeutronActor actor)
    {
        // The first check catches the same actor by the list's equality test, and the second
        // catches a different object that reuses an actorNum.
        if (game.actors.Contains(actor))
        {
            NeutronLogic.LogWarning("Ignoring actor already in game: " + actor);
            return;
        }
        if (NeutronLogic.FindActorByNum(game, actor.actorNum) != null)
        {
            NeutronLogic.LogError("Trying to add actor with non-unique actorNum: " + actor);
            return;
        }
        game.actors.Add(actor);
    }

    public static void RemoveActor(NeutronGame game, NeutronActor actor)
    {
        // A missing actor only produces a warning and does not throw.
        if (!game.actors.Remove(actor))
        {
            NeutronLogic.LogWarning("Tried to remove non-existent actor: " + actor);
        }
    }

    public static void RemoveActorByNum(NeutronGame game, int actorNum)
    {
        NeutronActor neutronActor = NeutronLogic.FindActorByNum(game, actorNum);
        if (neutronActor != null)
        {
            NeutronLogic.RemoveActor(game, neutronActor);
        }
        else
        {
            NeutronLogic.LogWarning("Tried to remove non-existent actor with number " + actorNum);
        }
    }

    /// <summary>
    /// Returns the lowest actorNum, skipping kVmActorNum, with 0 meaning no host was found. For
    /// example, with actors 7, kVmActorNum and 3, the result is 3, and a game that holds only
    /// kVmActorNum gives 0.
    /// </summary>
    public static int GetHostActorNum(NeutronGame game)
    {
        int hostActorNum = 0;
        foreach (NeutronActor neutronActor in game.actors)
        {
            if (neutronActor.actorNum != NeutronGame.kVmActorNum)
            {
                // Because 0 is the "none yet" marker, an actor numbered 0 would be replaced by any
                // later candidate.
                if (hostActorNum == 0 || neutronActor.actorNum < hostActorNum)
                {
                    hostActorNum = neutronActor.actorNum;
                }
            }
        }
        return hostActorNum;
    }

    private static void UpdateGameProperties(NeutronGame game, PropertyData data)
    {
        foreach (KeyValuePair<string, string> pair in data)
        {
            // Keys are overwritten or added, and keys missing from the data are never removed.
            game.properties[pair.Key] = pair.Value;
        }
    }

    public static void HandleKicked(NeutronGame game, KickedEvent ev)
    {
        // Unlike a quit, a kick removes the actor whatever the game state.
        NeutronLogic.RemoveActorByNum(game, ev.sourceActorNum);
        game.moderatorActorNum = ev.moderatorActorNum;
    }

    private static void Log(string message)
    {
    }

    private static void LogWarning(string message)
    {
        // Warnings and errors are passed to DebugUtils.
        DebugUtils.LogWarning(message);
    }

    private static void LogError(string message)
    {
        DebugUtils.LogError(message);
    }
}
