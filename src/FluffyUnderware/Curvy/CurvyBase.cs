/*
 * Holds serializable positions and spans along a path. CurvyVectorRelative keeps a position
 * clamped to 0..1 and a direction stored as 1 or -1. CurvyVector clamps to 0..MaxDistance instead
 * whenever MaxDistance is not -1. CurvyRange keeps a From..To span in relative, absolute or
 * non-linear mode. A new bound takes effect only when Validate runs, either directly or through
 * the Position setter.
 */
using UnityEngine;

namespace FluffyUnderware.Curvy {
    [System.Serializable]
    public class CurvyVectorRelative {
        [SerializeField]
		internal float m_Position;
        [SerializeField]
		internal int m_Direction = 1;


        /// <summary>
        /// Validate runs only when the value changes and is virtual, so a CurvyVector clamps
        /// against its MaxDistance here.
        /// </summary>
        public float Position {
            get { return m_Position; }
            set {
                if (m_Position != value) {
                    m_Position = value;
                    Validate();
                }
            }
        }

        /// <summary>
        /// Any positive value stores 1, and zero or a negative value stores -1, e.g. 5 becomes 1
        /// and 0 becomes -1.
        /// </summary>
        public int Direction {
            get { return m_Direction; }
            set {
                if (value != m_Direction) {
                    if (value > 0)
                        m_Direction = 1;
                    else
                        m_Direction = -1;
                }
            }
        }

        public CurvyVectorRelative() {

        }

        /// <summary>
        /// Copies the fields directly without running Validate.
        /// </summary>
        public CurvyVectorRelative(CurvyVectorRelative org) {
            m_Position = org.m_Position;
            m_Direction = org.m_Direction;
        }

        /// <summary>
        /// A position of 0 equals the default, so the setter skips Validate, which is harmless
        /// because 0 is already in range.
        /// </summary>
        public CurvyVectorRelative(float position, int direction) {
            Direction = direction;
            Position = position;
        }

        public virtual void Validate() {
            m_Position = Mathf.Clamp01(m_Position);
        }

    }

    [System.Serializable]
    public class CurvyVector : CurvyVectorRelative {

        /// <summary>
        /// -1 selects the 0..1 clamp, and any other value is the upper bound of the absolute range.
        /// </summary>
        public float MaxDistance = -1;

        public CurvyVector() {
            MaxDistance = -1;
        }

        public CurvyVector(CurvyVector org) {
            MaxDistance = org.MaxDistance;
            m_Position = org.m_Position;
            m_Direction = org.m_Direction;
        }

        public CurvyVector(float position, int direction) : this(position, direction, -1) { }

        /// <summary>
        /// MaxDistance is assigned before Position, so the setter already clamps against it, e.g.
        /// (7, 1, 5) stores 5.
        /// </summary>
        public CurvyVector(float position, int direction, float maxDistance) {
            MaxDistance = maxDistance;
            Direction = direction;
            Position = position;
        }

        /// <summary>
        /// A position beyond the new bound is reduced to it, and a later, larger bound does not
        /// restore the old value.
        /// </summary>
        public void Absolute(float maxDistance) {
            MaxDistance = maxDistance;
            Validate();
        }

        /// <summary>
        /// Going back to the relative range clamps the position to 0..1, so an absolute 3.5 becomes
        /// 1.
        /// </summary>
        public void Relative() {
            MaxDistance = -1;
            Validate();
        }

        public void Validate(float maxDistance) {
            MaxDistance = maxDistance;
            Validate();
        }

        /// <summary>
        /// Only exactly -1 selects the relative clamp.
        /// </summary>
        public override void Validate() {
            if (MaxDistance == -1)
                base.Validate();
            else
                m_Position = Mathf.Clamp(m_Position,0,MaxDistance);
        }
    }

    [System.Serializable]
    public class CurvyRange
    {
        public enum RangeMode { Relative, Absolute, NonLinear }
        public RangeMode Mode = RangeMode.Relative;
        public float From = 0;
        public float To = 1;
        /// <summary>
        /// Used only in Absolute mode, where zero or less leaves To uncapped.
        /// </summary>
        public float MaxDistance;

        /// <summary>
        /// This is non-negative after Validate, but writing From or To directly can make it
        /// negative.
        /// </summary>
        public float Length {
            get { return To - From; }
        }

        public CurvyRange() { }

        /// <summary>
        /// Does not validate, unlike the static factories.
        /// </summary>
        public CurvyRange(RangeMode mode, float from, float to)
        {
            Mode = mode;
            From = from;
            To = to;
        }

        public static CurvyRange Relative(float from, float to)
        {
            CurvyRange res = new CurvyRange(RangeMode.Relative, from, to);
            res.Validate();
            return res;
        }
        public static CurvyRange Absolute(float from, float to)
        {
            CurvyRange res = new CurvyRange(RangeMode.Absolute, from, to);
            res.Validate();
            return res;
        }
        /// <summary>
        /// Validated like Relative, so both ends are clamped to 0..1.
        /// </summary>
        public static CurvyRange NonLinear(float from, float to)
        {
            CurvyRange res = new CurvyRange(RangeMode.NonLinear, from, to);
            res.Validate();
            return res;
        }
        /// <summary>
        /// For example, Absolute(2, 10) followed by Validate(6) leaves To at 6.
        /// </summary>
        public void Validate(float maxDistance)
        {
            MaxDistance = maxDistance;
            Validate();
        }

        public void Validate()
        {
            // The last step raises To to From, so Length is never negative. For example,
            // Relative(0.8, 0.3) becomes 0.8..0.8 with Length 0. An absolute To is capped only once
            // a max distance is assigned.
            if (From < 0) From = 0;
            if (Mode == RangeMode.Absolute)
            {
                if (MaxDistance > 0 && To > MaxDistance) To = MaxDistance;
            }
            else
            {
                if (From > 1) From = 1;
                if (To > 1) To = 1;
            }
            if (To < From) To = From;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            CurvyRange p = obj as CurvyRange;
            // Casting to System.Object makes this a plain reference check.
            if ((System.Object)p == null) return false;
            return Equals(p);
        }

        /// <summary>
        /// MaxDistance is not compared, and From and To only have to match within
        /// Mathf.Approximately's tolerance.
        /// </summary>
        public bool Equals(CurvyRange with)
        {
            return ((Mode == with.Mode) && Mathf.Approximately(From, with.From) && Mathf.Approximately(To, with.To));
        }

        public override int GetHashCode()
        {
            // From and To only match approximately, so the hash uses the mode alone.
            return Mode.GetHashCode();
        }

    }
}
