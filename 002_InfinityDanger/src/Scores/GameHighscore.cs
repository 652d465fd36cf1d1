/*
 * Extends a simple highscore with the highest level reached. The text form appends the level and a
 * checksum after the base fields. Decode rejects a record whose stored checksum doesn't match one
 * recomputed from score, level, time and gamer name. The network form adds only the level after
 * the base fields.
 */
using System;
using System.Linq;
using System.Text;
using Quasar.GameUtils.Scores;
using Microsoft.Xna.Framework.Net;
using Quasar.Global;


namespace InfinityDanger.Scores
{
    class GameHighscore : SimpleHighscore
    {
        uint maxLevel;

        public uint MaxLevel
        {
            get
            {
                return maxLevel;
            }
        }


        public GameHighscore()
        {
        }

        public GameHighscore(string gamertag, long score, DateTime when, uint maxLevel, bool IsLocal)
            : base(gamertag, score, when, IsLocal)
        {
            this.maxLevel = maxLevel;
        }

        public override void Encode(StringBuilder sb)
        {
            base.Encode(sb);
            sb.Append(";");
            sb.Append(maxLevel);
            sb.Append(";");
            sb.Append(CheckSum);
        }

        protected long CheckSum
        {
            get
            {
                // The name hash folds each character as h*31 + c in int arithmetic. Example: score
                // 1000 at level 7 gives a first term of 1000.
                return Score * maxLevel / 7 + When.Ticks / 13687124537 + Gamer.Aggregate(0, (h, c) => h * 31 + c) / 4;
            }
        }

        protected override bool Decode(string[] data)
        {
            bool success = base.Decode(data);
            if (!success) return false;
            // The level and the checksum are read from fields 3 and 4, so a record with fewer than
            // five fields fails.
            if (data.Length < 5) return false;

            // maxLevel is parsed before the comparison because CheckSum uses it.
            maxLevel = Quasar.Global.GameMath.ParseUInt(data[3]);

            long cs = Quasar.Global.GameMath.ParseLong(data[4]);
            if (cs != CheckSum) return false;

            return true;
        }

        public override void Write(PacketWriter wr)
        {
            base.Write(wr);

            wr.Write(maxLevel);
        }

        public override bool Read(PacketReader rd)
        {
            bool success = base.Read(rd);
            if (!success) return false;

            maxLevel = rd.ReadUInt32();


            return true;
        }

        public override bool Equals(Highscore other)
        {
            GameHighscore otherGHS = other as GameHighscore;

            if (otherGHS == null) return false;

            return otherGHS.maxLevel == maxLevel && base.Equals(other);
        }
    }
}
