// Stand-in for the recording server's DllRecDataMan assembly. Recording data handling is not
// rebuilt: StopService only traces that it stopped.
using CommonLib.Control;
using CommonLib.IManager;

namespace DllRecDataMan
{
    public class RecDataMan : BaseMan
    {
        private static readonly RecDataMan s_Instance = new RecDataMan();

        public static RecDataMan GetInstance()
        {
            return s_Instance;
        }

        public override void StopService()
        {
            NVRUtil.OutputDebugString(1, this, "[StopService] Recording data handling stopped");
        }
    }
}
