/*
 * Wraps an ICamera so that its string form is the camera's name from GetName, and the camera can
 * be swapped later through the Camera property.
 */
using ObnoRel;

namespace DWLPRSrv
{
    public class LPCameraReflection
	{
        ICamera m_poCamera;
        public LPCameraReflection(ICamera i_poCamera)
        {
            m_poCamera = i_poCamera;
        }

        public ICamera Camera
        {
            get { return m_poCamera; }
			set { m_poCamera = value; }
        }
        public override string ToString()
        {
            string dispname = null;
            if (m_poCamera != null)
            {
                dispname = m_poCamera.GetName();
            }
            // Stays null when no camera is set, so callers get null rather than an empty string.
            return dispname;
        }
    }
}
