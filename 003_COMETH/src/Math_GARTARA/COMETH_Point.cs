/*
 * Holds a labelled point with coordinates X and Y, defaulting to an empty label and zeros.
 */
namespace Math_GARTARA
{
    /// <summary>
    /// Classe des points
    /// </summary>
    public class COMETH_Point
    {
        string m_Label = "";
        double m_X = default;
        double m_Y = default;

        public COMETH_Point()
        {
        }

        public COMETH_Point(string aLabel, double aX, double aY)
        {
            m_Label = aLabel;
            m_X = aX;
            m_Y = aY;
        }

        /// <summary>
        /// Constructeur par recopie
        /// </summary>
        /// <param name="alhs"></param>
        public COMETH_Point(COMETH_Point alhs)
        {
            // Copies the three values, so later changes to alhs leave this point unchanged;
            // COMETH_Hysteresis uses this to hold its own points. A null alhs throws
            // NullReferenceException.
            m_Label = alhs.Label;
            m_X = alhs.X;
            m_Y = alhs.Y;
        }

        public string Label
        {
            get => m_Label;
            set => m_Label = value;
        }

        public double X
        {
            get => m_X;
            set => m_X = value;
        }

        public double Y
        {
            get => m_Y;
            set => m_Y = value;
        }
    }
}
