/*
 * Adds a numeric score to the base highscore: it is appended to the encoded text, parsed back on
 * decode, added into the checksum and compared before the base fields.
 */
using System;
using System.Text;
using Quasar.GameUtils.Scores;
using Quasar.Global;

namespace Quasar.GameUtils.Neutral.Scores
{
    public class NeutralHighscore : Highscore, IComparable<NeutralHighscore>,IEquatable<NeutralHighscore>, ISimpleHighscore
    {
        public const int ComponentNumber = 2;
        public long Score;

        protected NeutralHighscore(string gamertag, long score, DateTime when, bool isLocal)
            : base(gamertag,when,isLocal)
        {
            Score = score;
        }

        public NeutralHighscore()
        {
        }

        protected override void DoEncode(StringBuilder sb)
        {
            base.DoEncode(sb);
            sb.Append(';');
            sb.AppendNumber(Score);
        }

        protected override bool DoDecode(string[] data)
        {
            // Score is read from the third field, so fewer than three fields fail before the base
            // decode runs.
            if (data.Length < 3) return false;
            Score = GameMath.ParseLong(data[2]);
            return base.DoDecode(data);
        }

        public override long CheckSum
        {
            // A score of 10 adds 3140 to the base sum.
            get { return base.CheckSum + Score*314; }
        }

        public virtual int CompareTo(NeutralHighscore other) {
            if (other == null) return -1; // not null is always bigger

            // A higher other score returns 1, placing this entry after it, so higher scores sort
            // first unless ReverseOrder is set; equal scores defer to the base comparison.
            if (other.Score > Score)
                return ReverseOrder ? -1 : 1;

            if (other.Score < Score)
                return ReverseOrder ? 1 : -1;

            return base.CompareTo(other);
        }

        public virtual bool Equals(NeutralHighscore other)
        {
            return other != null &&
                   Score == other.Score &&
                   base.Equals(other);
        }


        long ISimpleHighscore.Score
        {
            get { return Score; }
        }
    }
}
