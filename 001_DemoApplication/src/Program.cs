using System;

namespace DemoApplication
{
    class Program
    {
        /// <summary>
        /// Windows Forms dialogs and the editor need a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            DemoApplication app = new DemoApplication();
            // Passing false asks for display settings and plays the demo without the editor.
            app.Run(false);
        }
    }
}
