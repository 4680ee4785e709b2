// Stand-in for the Unity engine: Rect (2-D rectangle, position and size).
namespace UnityEngine
{
    public struct Rect
    {
        private float m_fX;
        private float m_fY;
        private float m_fWidth;
        private float m_fHeight;

        public Rect(float x, float y, float width, float height)
        {
            m_fX = x; m_fY = y; m_fWidth = width; m_fHeight = height;
        }

        public float x { get { return m_fX; } set { m_fX = value; } }
        public float y { get { return m_fY; } set { m_fY = value; } }
        public float width { get { return m_fWidth; } set { m_fWidth = value; } }
        public float height { get { return m_fHeight; } set { m_fHeight = value; } }

        /// <summary>
        /// Read-only here, while Unity also lets xMin, yMin, xMax and yMax be set.
        /// </summary>
        public float xMin { get { return m_fX; } }
        public float yMin { get { return m_fY; } }
        public float xMax { get { return m_fX + m_fWidth; } }
        public float yMax { get { return m_fY + m_fHeight; } }

        // Min edges inside, max edges outside (as Unity).
        public bool Contains(Vector3 point)
        {
            return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
        }
    }
}
