/*
 * Builds the frames the server pushes to game clients and writes them to a connection. Each public
 * method calls Begin to get a new writer holding the header for its notify id, appends its
 * arguments in parameter order, either directly through BinaryStreamWriter or through
 * Pokemon_ProtocolSerializeExtension for composite types, and passes the writer to Send. Each call
 * creates its own writer and nothing is stored between calls, so pushes do not share buffers. The
 * client decodes fields by position only, so the order of the Write calls in a method is part of
 * the protocol.
 */
namespace Pokemon
{
    using System;
    using System.Collections.Generic;
    using EasyGame;

    /// <summary>
    /// Server pushes of IGameService. Each push is one frame on the player's (or a multicast)
    /// connection: int 2 (notify packet), int notify id, then the arguments in order.
    /// </summary>
    public static class IGameNotifyProxy
    {
        /// <summary>
        /// The id each push is sent under.
        /// </summary>
        enum NotifyId
        {
            /// <summary>
            /// These numbers are what the client reads to choose a handler. Changing or reusing a
            /// value breaks decoding for existing clients, so a new push needs an unused value, for
            /// example 39 after OnCrossElfContestNotify = 38.
            /// </summary>
            OnNewMail = 1,
            OnMessage = 2,
            OnKickout = 3,
            OnPlayerLevel = 4,
            OnVipExp = 5,
            OnRecharge = 6,
            OnQuest = 7,
            OnActivityInfo = 8,
            OnTitles = 9,
            OnHelpPokemonStats = 10,
            OnDayOrNight = 11,
            OnLegendaryOnhook = 12,
            OnRemoveMythicalPm = 13,
            OnMagicShopInfo = 14,
            OnPlayerBan = 15,
            OnSystemNotice = 16,
            OnGetHighQualityPet = 17,
            OnShowSdkString = 18,
            OnNewFriend = 19,
            OnNewApplyFriendNotice = 20,
            OnLoseFriend = 21,
            OnSubwayInfo = 22,
            OnPlunder = 23,
            OnDonateInfo = 24,
            OnPositionChange = 25,
            OnApproveJoinGuild = 26,
            OnSetNotice = 27,
            OnSetDeclaration = 28,
            OnGuildScience = 29,
            OnSevendaysProgress = 30,
            OnYuandanRewardProgress = 31,
            OnSFirstGroupon = 32,
            OnElfTaskInfo = 33,
            OnTreasureData = 34,
            OnTreasureTeamChange = 35,
            OnTreasureReport = 36,
            OnTeasureRevenge = 37,
            OnCrossElfContestNotify = 38,
        }

        /// <summary>
        /// Writes the packet kind and then the id before any argument, so every push starts with
        /// the same header. A new writer is created on each call.
        /// </summary>
        static BinaryStreamWriter Begin(NotifyId id)
        {
            var __writer = new BinaryStreamWriter();
            __writer.Write((int)2);
            __writer.Write((int)id);
            return __writer;
        }

        /// <summary>
        /// A null connection makes the push a silent no-op: nothing is written and no error is
        /// raised. Position is passed together with Buffer so that only the bytes written so far
        /// are handed to the connection.
        /// </summary>
        static void Send(Connection connection, BinaryStreamWriter __writer)
        {
            if (connection == null)
                return;
            connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Carries no arguments, so the frame is just the header. The client learns only that new
        /// mail arrived and must fetch it separately.
        /// </summary>
        public static void OnNewMail(this Connection connection)
        {
            var __writer = Begin(NotifyId.OnNewMail);
            Send(connection, __writer);
        }

        /// <summary>
        /// The new-mail push for a player given by key: sent when the player is on this server.
        /// </summary>
        public static void OnNewMail(Game.PlayerKey key)
        {
            // Both the looked-up player and, inside the connection overload, its connection are
            // checked for null, so a missing player or a missing connection each skips the push
            // without error.
            var player = PokemonPlayer.GetPlayerOrEmpty(key);
            if (player != null)
                OnNewMail(player.Connection);
        }

        /// <summary>
        /// The channel int goes first and the message follows, serialized by the shared protocol
        /// extension. The client must read them in that order.
        /// </summary>
        public static void OnMessage(this Connection connection, int channel, Message message)
        {
            var __writer = Begin(NotifyId.OnMessage);
            __writer.Write(channel);
            Pokemon_ProtocolSerializeExtension.Write(__writer, message);
            Send(connection, __writer);
        }

        /// <summary>
        /// Sends only the reason text. Closing the connection is left to the caller.
        /// </summary>
        public static void OnKickout(this Connection connection, string reason)
        {
            var __writer = Begin(NotifyId.OnKickout);
            __writer.Write(reason);
            Send(connection, __writer);
        }

        /// <summary>
        /// Level is written before exp. Both are plain ints, so swapping the two arguments at a
        /// call site still compiles but gives the client wrong values.
        /// </summary>
        public static void OnPlayerLevel(this Connection connection, int level, int exp)
        {
            var __writer = Begin(NotifyId.OnPlayerLevel);
            __writer.Write(level);
            __writer.Write(exp);
            Send(connection, __writer);
        }

        public static void OnVipExp(this Connection connection, int vipExp)
        {
            var __writer = Begin(NotifyId.OnVipExp);
            __writer.Write(vipExp);
            Send(connection, __writer);
        }

        /// <summary>
        /// Four ints with no names on the wire: id, price, vipExp, gem. A call that passes them in
        /// a different order is read wrongly by the client.
        /// </summary>
        public static void OnRecharge(this Connection connection, int id, int price, int vipExp, int gem)
        {
            var __writer = Begin(NotifyId.OnRecharge);
            __writer.Write(id);
            __writer.Write(price);
            __writer.Write(vipExp);
            __writer.Write(gem);
            Send(connection, __writer);
        }

        /// <summary>
        /// The category enum is cast to int, so the wire carries its numeric value. Renumbering
        /// QuestCategory changes what the client receives even if no call site changes.
        /// </summary>
        public static void OnQuest(this Connection connection, QuestCategory category, List<Quest> quests)
        {
            var __writer = Begin(NotifyId.OnQuest);
            __writer.Write((int)category);
            Pokemon_ProtocolSerializeExtension.Write(__writer, quests);
            Send(connection, __writer);
        }

        /// <summary>
        /// The whole activity record goes through the shared serializer, so its field layout is
        /// defined there and not here.
        /// </summary>
        public static void OnActivityInfo(this Connection connection, ActivityInfo info)
        {
            var __writer = Begin(NotifyId.OnActivityInfo);
            Pokemon_ProtocolSerializeExtension.Write(__writer, info);
            Send(connection, __writer);
        }

        /// <summary>
        /// The titles list is written by the extension's list overload, which defines how the
        /// length and the elements are encoded.
        /// </summary>
        public static void OnTitles(this Connection connection, List<int> titles)
        {
            var __writer = Begin(NotifyId.OnTitles);
            Pokemon_ProtocolSerializeExtension.Write(__writer, titles);
            Send(connection, __writer);
        }

        public static void OnHelpPokemonStats(this Connection connection, PokemonStats stats)
        {
            var __writer = Begin(NotifyId.OnHelpPokemonStats);
            Pokemon_ProtocolSerializeExtension.Write(__writer, stats);
            Send(connection, __writer);
        }

        /// <summary>
        /// The time is written with the writer's DateTime overload, so the client has to decode it
        /// with the matching reader.
        /// </summary>
        public static void OnDayOrNight(this Connection connection, DateTime now)
        {
            var __writer = Begin(NotifyId.OnDayOrNight);
            __writer.Write(now);
            Send(connection, __writer);
        }

        /// <summary>
        /// The id, then the map, then the time are written in that fixed order.
        /// </summary>
        public static void OnLegendaryOnhook(this Connection connection, int legendaryId, int legendaryMap, DateTime legendaryTime)
        {
            var __writer = Begin(NotifyId.OnLegendaryOnhook);
            __writer.Write(legendaryId);
            __writer.Write(legendaryMap);
            __writer.Write(legendaryTime);
            Send(connection, __writer);
        }

        /// <summary>
        /// Sends the given list of on-hook statuses as one collection.
        /// </summary>
        public static void OnRemoveMythicalPm(this Connection connection, List<OnHookPmStatus> onHookPms)
        {
            var __writer = Begin(NotifyId.OnRemoveMythicalPm);
            Pokemon_ProtocolSerializeExtension.Write(__writer, onHookPms);
            Send(connection, __writer);
        }

        public static void OnMagicShopInfo(this Connection connection, MysteryShopInfo info)
        {
            var __writer = Begin(NotifyId.OnMagicShopInfo);
            Pokemon_ProtocolSerializeExtension.Write(__writer, info);
            Send(connection, __writer);
        }

        /// <summary>
        /// The reason text comes before the release time.
        /// </summary>
        public static void OnPlayerBan(this Connection connection, string banReason, DateTime releaseTime)
        {
            var __writer = Begin(NotifyId.OnPlayerBan);
            __writer.Write(banReason);
            __writer.Write(releaseTime);
            Send(connection, __writer);
        }

        /// <summary>
        /// The field layout is type as int, content, duration, loop, endTime.
        /// </summary>
        public static void OnSystemNotice(this Connection connection, SystemNoticeType type, string content, int duration, int loop, DateTime endTime)
        {
            var __writer = Begin(NotifyId.OnSystemNotice);
            __writer.Write((int)type);
            __writer.Write(content);
            __writer.Write(duration);
            __writer.Write(loop);
            __writer.Write(endTime);
            Send(connection, __writer);
        }

        /// <summary>
        /// Same fields as OnSystemNotice, but with the pet int placed between loop and endTime.
        /// Because the layouts differ at that point, the client needs a separate reader for this
        /// id.
        /// </summary>
        public static void OnGetHighQualityPet(this Connection connection, SystemNoticeType type, string content, int duration, int loop, int pet, DateTime endTime)
        {
            var __writer = Begin(NotifyId.OnGetHighQualityPet);
            __writer.Write((int)type);
            __writer.Write(content);
            __writer.Write(duration);
            __writer.Write(loop);
            __writer.Write(pet);
            __writer.Write(endTime);
            Send(connection, __writer);
        }

        public static void OnShowSdkString(this Connection connection, string text)
        {
            var __writer = Begin(NotifyId.OnShowSdkString);
            __writer.Write(text);
            Send(connection, __writer);
        }

        /// <summary>
        /// Header only; the client has to request the friend list itself.
        /// </summary>
        public static void OnNewFriend(this Connection connection)
        {
            var __writer = Begin(NotifyId.OnNewFriend);
            Send(connection, __writer);
        }

        /// <summary>
        /// Header only, like OnNewFriend, but under its own id so the client can tell an
        /// application from an accepted friend.
        /// </summary>
        public static void OnNewApplyFriendNotice(this Connection connection)
        {
            var __writer = Begin(NotifyId.OnNewApplyFriendNotice);
            Send(connection, __writer);
        }

        /// <summary>
        /// The player key is written through the shared extension, not as raw fields.
        /// </summary>
        public static void OnLoseFriend(this Connection connection, Game.PlayerKey friend)
        {
            var __writer = Begin(NotifyId.OnLoseFriend);
            Pokemon_ProtocolSerializeExtension.Write(__writer, friend);
            Send(connection, __writer);
        }



        /// <summary>
        /// The whole list goes in a single frame, so its size grows with the number of entries.
        /// </summary>
        public static void OnSubwayInfo(this Connection connection, List<PmIncubation> battleSubway)
        {
            var __writer = Begin(NotifyId.OnSubwayInfo);
            Pokemon_ProtocolSerializeExtension.Write(__writer, battleSubway);
            Send(connection, __writer);
        }

        public static void OnPlunder(this Connection connection, Plunder plunder)
        {
            var __writer = Begin(NotifyId.OnPlunder);
            Pokemon_ProtocolSerializeExtension.Write(__writer, plunder);
            Send(connection, __writer);
        }

        public static void OnDonateInfo(this Connection connection, GuildDonate donate)
        {
            var __writer = Begin(NotifyId.OnDonateInfo);
            Pokemon_ProtocolSerializeExtension.Write(__writer, donate);
            Send(connection, __writer);
        }

        /// <summary>
        /// The position enum is sent as its int value, so the same renumbering caution as for
        /// QuestCategory applies.
        /// </summary>
        public static void OnPositionChange(this Connection connection, GuildPositionType position)
        {
            var __writer = Begin(NotifyId.OnPositionChange);
            __writer.Write((int)position);
            Send(connection, __writer);
        }

        /// <summary>
        /// Sends the guild's base record through the shared serializer.
        /// </summary>
        public static void OnApproveJoinGuild(this Connection connection, GuildBaseInfo guild)
        {
            var __writer = Begin(NotifyId.OnApproveJoinGuild);
            Pokemon_ProtocolSerializeExtension.Write(__writer, guild);
            Send(connection, __writer);
        }

        /// <summary>
        /// Sends only the new notice text.
        /// </summary>
        public static void OnSetNotice(this Connection connection, string notice)
        {
            var __writer = Begin(NotifyId.OnSetNotice);
            __writer.Write(notice);
            Send(connection, __writer);
        }

        public static void OnSetDeclaration(this Connection connection, string declaration)
        {
            var __writer = Begin(NotifyId.OnSetDeclaration);
            __writer.Write(declaration);
            Send(connection, __writer);
        }

        public static void OnGuildScience(this Connection connection, ScienceInfo science)
        {
            var __writer = Begin(NotifyId.OnGuildScience);
            Pokemon_ProtocolSerializeExtension.Write(__writer, science);
            Send(connection, __writer);
        }

        /// <summary>
        /// The day and finish ints come before the task record, which is serialized last.
        /// </summary>
        public static void OnSevendaysProgress(this Connection connection, int day, int finish, SevendaysTypeItem task)
        {
            var __writer = Begin(NotifyId.OnSevendaysProgress);
            __writer.Write(day);
            __writer.Write(finish);
            Pokemon_ProtocolSerializeExtension.Write(__writer, task);
            Send(connection, __writer);
        }

        /// <summary>
        /// The reward record is the only payload.
        /// </summary>
        public static void OnYuandanRewardProgress(this Connection connection, GoldenEggsItem reward)
        {
            var __writer = Begin(NotifyId.OnYuandanRewardProgress);
            Pokemon_ProtocolSerializeExtension.Write(__writer, reward);
            Send(connection, __writer);
        }

        public static void OnSFirstGroupon(this Connection connection, SFirstGroupon groupon)
        {
            var __writer = Begin(NotifyId.OnSFirstGroupon);
            Pokemon_ProtocolSerializeExtension.Write(__writer, groupon);
            Send(connection, __writer);
        }

        /// <summary>
        /// The state list is written as a list of ints by the extension.
        /// </summary>
        public static void OnElfTaskInfo(this Connection connection, List<int> elfTaskState)
        {
            var __writer = Begin(NotifyId.OnElfTaskInfo);
            Pokemon_ProtocolSerializeExtension.Write(__writer, elfTaskState);
            Send(connection, __writer);
        }

        public static void OnTreasureData(this Connection connection, Treasure treasure)
        {
            var __writer = Begin(NotifyId.OnTreasureData);
            Pokemon_ProtocolSerializeExtension.Write(__writer, treasure);
            Send(connection, __writer);
        }

        /// <summary>
        /// Sends the team record through the shared serializer.
        /// </summary>
        public static void OnTreasureTeamChange(this Connection connection, ThresurePmsTeam team)
        {
            var __writer = Begin(NotifyId.OnTreasureTeamChange);
            Pokemon_ProtocolSerializeExtension.Write(__writer, team);
            Send(connection, __writer);
        }

        /// <summary>
        /// Sends one battle report per frame.
        /// </summary>
        public static void OnTreasureReport(this Connection connection, TreasureBattleReport report)
        {
            var __writer = Begin(NotifyId.OnTreasureReport);
            Pokemon_ProtocolSerializeExtension.Write(__writer, report);
            Send(connection, __writer);
        }

        /// <summary>
        /// The notify id name and the method name are the same, and Begin uses the enum member with
        /// that exact spelling.
        /// </summary>
        public static void OnTeasureRevenge(this Connection connection, TreasureRevenge revenge)
        {
            var __writer = Begin(NotifyId.OnTeasureRevenge);
            Pokemon_ProtocolSerializeExtension.Write(__writer, revenge);
            Send(connection, __writer);
        }

        /// <summary>
        /// The last id in the enum. The notify object carries all its data through the shared
        /// serializer.
        /// </summary>
        public static void OnCrossElfContestNotify(this Connection connection, CrossServerElfContestNotify notify)
        {
            var __writer = Begin(NotifyId.OnCrossElfContestNotify);
            Pokemon_ProtocolSerializeExtension.Write(__writer, notify);
            Send(connection, __writer);
        }
    }
}
