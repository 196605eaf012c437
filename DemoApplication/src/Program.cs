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
            // --editor runs the editor; without it the program asks for display settings and plays
            // the demo.
            app.Run(args.Length > 0 && args[0] == "--editor");
        }
    }
}
