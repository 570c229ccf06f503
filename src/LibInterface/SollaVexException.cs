/*
 * Exception whose text lives in msg and is reported by both ToString and Message, while StackTrace
 * and Source read as empty; msg is the only value written to or restored from serialization data.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LibInterface
{
    [Serializable]
    public class SollaVexException : Exception, ISerializable
    {
        public string msg { get; set; }

        /// <summary>
        /// Constructors
        /// </summary>
        public SollaVexException() : base() { }
        /// <summary>
        /// Only this constructor sets msg; the parameterless one leaves it null, so Message and
        /// ToString then return null.
        /// </summary>
        public SollaVexException(string message) : base(message) { msg = message; }



        public override string StackTrace
        {
            get { return @""; }
        }

        public override string Message
        {
            // Message delegates to ToString, so ToString must not read Message, or the two would
            // recurse.
            get { return this.ToString(); }
        }

        public override System.Collections.IDictionary Data
        {
            get { return base.Data; }
        }

        public override string Source
        {
            get
            {
                return @"";
            }
            set
            {
                base.Source = value;
            }
        }

        protected SollaVexException(SerializationInfo info, StreamingContext context)
        {
            this.msg = (string)info.GetValue("msg", typeof(string));
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new System.ArgumentNullException("info");

            info.AddValue("msg", this.msg);
        }

        public override string ToString()
        {
            return msg;
        }
    }

}
