// Stand-in for the framework's high score record: gamertag, time, locality, text and packet forms.
using System;
using System.Globalization;
using System.Text;
using Microsoft.Xna.Framework.Net;

namespace Quasar.GameUtils.Scores
{
    /// <summary>
    /// Its text form is ';'-separated fields: gamertag, time (ticks), the fields subclasses add, and a checksum
    /// that <see cref="Decode(string)"/> checks.
    /// </summary>
    public class Highscore : IComparable<Highscore>, IEquatable<Highscore>
    {
        #region Fields

        private string gamer = "";
        private DateTime when;
        private bool isLocal;

        #endregion

        #region Properties

        /// <summary>Never null.</summary>
        public string Gamer
        {
            get { return gamer; }
            set { gamer = value ?? ""; }
        }

        public DateTime When
        {
            get { return when; }
            set { when = value; }
        }

        /// <summary>Whether made on this machine.</summary>
        public bool IsLocal
        {
            get { return isLocal; }
            set { isLocal = value; }
        }

        /// <summary>Check value written after the fields; subclasses add their own fields to it.</summary>
        public virtual long CheckSum
        {
            get
            {
                long sum = when.Ticks / 10007;
                foreach (char c in gamer)
                {
                    sum = sum * 31 + c;
                }
                return sum;
            }
        }

        /// <summary>For tables where lower is better.</summary>
        protected virtual bool ReverseOrder
        {
            get { return false; }
        }

        #endregion

        #region Constructors

        /// <summary>Empty, to be filled by decoding or reading.</summary>
        public Highscore()
        {
        }

        protected Highscore(string gamertag, DateTime when, bool isLocal)
        {
            Gamer = gamertag;
            this.when = when;
            this.isLocal = isLocal;
        }

        #endregion

        #region Methods

        /// <summary>The fields, then the checksum.</summary>
        public virtual void Encode(StringBuilder sb)
        {
            DoEncode(sb);
            sb.Append(';');
            sb.Append(CheckSum.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>False when malformed or the checksum is wrong.</summary>
        public bool Decode(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            return Decode(text.Split(';'));
        }

        /// <summary>False when malformed or the checksum is wrong.</summary>
        protected virtual bool Decode(string[] data)
        {
            if (!DoDecode(data))
            {
                return false;
            }
            long checkSum;
            return long.TryParse(data[data.Length - 1], NumberStyles.Integer, CultureInfo.InvariantCulture, out checkSum)
                && checkSum == CheckSum;
        }

        /// <summary>Gamertag and time (ticks).</summary>
        protected virtual void DoEncode(StringBuilder sb)
        {
            sb.Append(gamer);
            sb.Append(';');
            sb.Append(when.Ticks.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>False when malformed.</summary>
        protected virtual bool DoDecode(string[] data)
        {
            long ticks;
            if (data.Length < 2
                || !long.TryParse(data[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out ticks)
                || ticks < DateTime.MinValue.Ticks || ticks > DateTime.MaxValue.Ticks)
            {
                return false;
            }
            gamer = data[0];
            when = new DateTime(ticks);
            return true;
        }

        public virtual void Write(PacketWriter wr)
        {
            wr.Write(gamer);
            wr.Write(when.Ticks);
        }

        /// <summary>The entry read is not local; false when the time is out of range.</summary>
        public virtual bool Read(PacketReader rd)
        {
            gamer = rd.ReadString();
            long ticks = rd.ReadInt64();
            if (ticks < DateTime.MinValue.Ticks || ticks > DateTime.MaxValue.Ticks)
            {
                return false;
            }
            when = new DateTime(ticks);
            isLocal = false;
            return true;
        }

        /// <summary>Earlier scores first, then by gamertag; a null other sorts after this entry.</summary>
        public int CompareTo(Highscore other)
        {
            if (other == null)
            {
                return -1;
            }
            int result = when.CompareTo(other.when);
            if (result == 0)
            {
                result = string.CompareOrdinal(gamer, other.gamer);
            }
            return ReverseOrder ? -result : result;
        }

        /// <summary>Same gamer and time.</summary>
        public virtual bool Equals(Highscore other)
        {
            return other != null && other.gamer == gamer && other.when.Ticks == when.Ticks;
        }

        #endregion
    }
}
