// Stand-in for the game server's players together: chat, mail list and claim, duel invites (the agreed duel starts a PvP war).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Server
{
    public static partial class Err
    {
        public const int ChallengeSelfInviteDupi = 10300;
        public const int ChallengeSelfFighting = 10301;
        public const int ChallengeSelfNotInChallenge = 10302;
        public const int ChallengeTargetNotInChallenge = 10303;
        public const int ChallengeCancel = 10304;
        public const int ChallengeTargetOffline = 10310;
        public const int ChallengeTargetFighting = 10311;
        public const int ChallengeTargetDecline = 10312;
        public const int ChallengeTargetChallenged = 10313;
        public const int ChallengeTimeout = 10314;
        public const int ChallengeWarCreateFailed = 10315;
        public const int ChatNoTarget = 10350;
        public const int MailNotFound = 10370;
        public const int MailRecved = 10371;
    }

    // A duel invite, answered within InviteSeconds.
    public sealed class ChallengeInvite
    {
        public ulong Inviter, Invitee;
        public long Time;
    }

    public sealed partial class GameSession
    {
        const int InviteSeconds = 20;           // the client keeps an invite 20 s

        GameSession SessionOfRole(ulong roleId)
        {
            return World.Sessions.LastOrDefault(s => s.Role != null && s.Role.Id == roleId);
        }

        [Handles(1044)] // NmChatSendChatReq: u8 eChatTypes, [u64 toId], str16 text -> 2095 {err}; 2096 to the others (global) or the target (private)
        void ChatSend(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            int type = r.Byte();
            ulong to = 0;
            // The client writes toId only when it is not 0: then the rest is more than the str16.
            byte[] rest = new byte[r.Remaining];
            for (int i = 0; i < rest.Length; i++)
            {
                rest[i] = r.Byte();
            }
            r = new PacketReader(rest);
            if (rest.Length >= 2 && rest.Length != 2 + (rest[0] | rest[1] << 8))
            {
                to = r.ULong();
            }
            string text = r.Str16();
            List<GameSession> targets;
            if (type == 2)
            {
                targets = World.Sessions.Where(s => s != this && s.Role != null && s.Role != Role).ToList();
            }
            else if (type == 0 && to != 0 && SessionOfRole(to) != null)
            {
                targets = new List<GameSession> { SessionOfRole(to) };
            }
            else
            {
                SendErr(2095, Err.ChatNoTarget);
                return;
            }
            SendErr(2095, Err.Success);
            // 2096: u8 type, u8 region (1 chat), u64 senderId, u8 nameLen, i16 msgLen, name, msg (the sender shows its own line)
            byte[] name = Encoding.UTF8.GetBytes(Role.Name);
            byte[] msg = Encoding.UTF8.GetBytes(text);
            foreach (GameSession s in targets)
            {
                PacketWriter w = new PacketWriter().Byte(type).Byte(1).ULong(Role.Id).Byte(name.Length).Short(msg.Length);
                foreach (byte b in name.Concat(msg))
                {
                    w.Byte(b);
                }
                s.Send(2096, w);
            }
        }

        // Mail (MailLogin): i32 id, u8 state, str16 title, str16 content, u8 n, n x (u8 eRewardType, i32 tpId, i32 count)
        [Handles(1047)] // NmMailListReq -> 2101 {u8 n, n x Mail}, 2100 {u16 new, u16 all, bool removed}
        void MailList(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            List<MailState> mails = Role.Mails.Take(255).ToList();
            PacketWriter w = new PacketWriter().Byte(mails.Count);
            foreach (MailState m in mails)
            {
                w.Int(m.Id).Byte(m.State).Str16(m.Title).Str16(m.Content).Byte(m.Rewards.Count);
                foreach (int[] reward in m.Rewards)
                {
                    w.Byte(reward[0]).Int(reward[1]).Int(reward[2]);
                }
            }
            Send(2101, w);
            // Listed mails are read.
            foreach (MailState m in mails.Where(m => m.State == 0))
            {
                m.State = 1;
            }
            Send(2100, new PacketWriter().UShort(Role.Mails.Count(m => m.State == 0)).UShort(Role.Mails.Count).Bool(false));
        }

        [Handles(1048)] // NmMailRecvReq: i32 mailId -> its rewards (2069/2060/2071/2014), 2102 {err, i32 id}
        void MailRecv(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            int id = r.Int();
            MailState mail = Role.Mails.Find(m => m.Id == id);
            if (mail == null)
            {
                SendErr(2102, Err.MailNotFound);
                return;
            }
            if (mail.State == 2)
            {
                SendErr(2102, Err.MailRecved);
                return;
            }
            mail.State = 2;
            foreach (int[] reward in mail.Rewards)
            {
                GiveReward(reward[0], reward[1], reward[2]);
            }
            Send(2102, new PacketWriter().Int(Err.Success).Int(id));
        }

        [Handles(1030)] // NmChallengeInviteReq: u64 target -> 2072 {err, u64 target}; the target: 2073 {u64 inviter}
        void ChallengeInvite(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            ulong target = r.ULong();
            GameSession other = SessionOfRole(target);
            World.Invites.RemoveAll(i => GameWorld.Now() - i.Time > InviteSeconds);
            int err = Err.Success;
            if (other == null || target == Role.Id)
            {
                err = Err.ChallengeTargetOffline;
            }
            else if (World.WarOf(Role) != null)
            {
                err = Err.ChallengeSelfFighting;
            }
            else if (World.WarOf(other.Role) != null)
            {
                err = Err.ChallengeTargetFighting;
            }
            else if (World.Invites.Exists(i => i.Inviter == Role.Id))
            {
                err = Err.ChallengeSelfInviteDupi;
            }
            else if (World.Invites.Exists(i => i.Invitee == target || i.Inviter == target))
            {
                err = Err.ChallengeTargetChallenged;
            }
            if (err != Err.Success)
            {
                SendErr(2072, err);
                return;
            }
            World.Invites.Add(new ChallengeInvite { Inviter = Role.Id, Invitee = target, Time = GameWorld.Now() });
            Send(2072, new PacketWriter().Int(Err.Success).ULong(target));
            other.Send(2073, new PacketWriter().ULong(Role.Id));
        }

        [Handles(1031)] // NmChallengeReplyReq: u64 inviter, bool agree -> 2074 {err}; the inviter: 2075 {i32 0 agreed / reason, u64 invitee}; agreed: the PvP war (2026 to both)
        void ChallengeReply(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            ulong inviter = r.ULong();
            bool agree = r.Bool();
            ChallengeInvite invite = World.Invites.Find(i => i.Inviter == inviter && i.Invitee == Role.Id);
            GameSession other = SessionOfRole(inviter);
            if (invite == null || other == null)
            {
                SendErr(2074, Err.ChallengeTargetNotInChallenge);
                return;
            }
            World.Invites.Remove(invite);
            if (GameWorld.Now() - invite.Time > InviteSeconds)
            {
                SendErr(2074, Err.ChallengeTimeout);
                other.Send(2075, new PacketWriter().Int(Err.ChallengeTimeout).ULong(Role.Id));
                return;
            }
            if (!agree)
            {
                SendErr(2074, Err.Success);
                other.Send(2075, new PacketWriter().Int(Err.ChallengeTargetDecline).ULong(Role.Id));
                return;
            }
            if (World.WarOf(Role) != null || World.WarOf(other.Role) != null)
            {
                SendErr(2074, Err.ChallengeWarCreateFailed);
                other.Send(2075, new PacketWriter().Int(Err.ChallengeWarCreateFailed).ULong(Role.Id));
                return;
            }
            SendErr(2074, Err.Success);
            other.Send(2075, new PacketWriter().Int(Err.Success).ULong(Role.Id));
            // The inviter is side A and plays first (the war part's StartPvpWar sends 2026 to both).
            if (!World.StartPvpWar(other, this))
            {
                Log.Info("game: duel {0} vs {1}: no war", other.Role.Name, Role.Name);
            }
        }

        [Handles(1032)] // NmChallengeCancelReq: u64 target -> 2076 {err}; the target: 2077 {i32 reason, u64 inviter}
        void ChallengeCancel(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            ulong target = r.ULong();
            ChallengeInvite invite = World.Invites.Find(i => i.Inviter == Role.Id && i.Invitee == target);
            if (invite == null)
            {
                SendErr(2076, Err.ChallengeSelfNotInChallenge);
                return;
            }
            World.Invites.Remove(invite);
            SendErr(2076, Err.Success);
            GameSession other = SessionOfRole(target);
            if (other != null)
            {
                other.Send(2077, new PacketWriter().Int(Err.ChallengeCancel).ULong(Role.Id));
            }
        }

        // The role goes offline: its invites end (the invitee of its own invite gets 2077, its inviter 2075).
        void DropChallenges()
        {
            foreach (ChallengeInvite invite in World.Invites.Where(i => i.Inviter == Role.Id || i.Invitee == Role.Id).ToList())
            {
                World.Invites.Remove(invite);
                GameSession other = SessionOfRole(invite.Inviter == Role.Id ? invite.Invitee : invite.Inviter);
                if (other == null)
                {
                    continue;
                }
                if (invite.Inviter == Role.Id)
                {
                    other.Send(2077, new PacketWriter().Int(Err.ChallengeTargetOffline).ULong(Role.Id));
                }
                else
                {
                    other.Send(2075, new PacketWriter().Int(Err.ChallengeTargetOffline).ULong(Role.Id));
                }
            }
        }
    }

    public sealed partial class GameWorld
    {
        public readonly List<ChallengeInvite> Invites = new List<ChallengeInvite>();
    }
}
