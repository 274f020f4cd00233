// Stand-in for AeroGen, the Qt application that the launcher fetches and starts.
using System;

namespace AeroGen
{
    class Program
    {
        static void Main()
        {
            Console.WriteLine("AeroGen started");
        }
    }
}
