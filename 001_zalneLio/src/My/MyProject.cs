namespace zalneLio.My
{
    [Microsoft.VisualBasic.HideModuleName]
    internal static class MyProject
    {
        private static Microsoft.VisualBasic.Devices.ServerComputer m_Computer;

        internal static Microsoft.VisualBasic.Devices.ServerComputer Computer
        {
            get
            {
                // Created on first read and kept, so every later read returns the same instance.
                if (m_Computer == null)
                    m_Computer = new Microsoft.VisualBasic.Devices.ServerComputer();
                return m_Computer;
            }
        }
    }
}
