// Stand-in for the two crop-insurance web services (see InsuranceServices): serves both on
// 127.0.0.1 at the port given on the command line until the process is stopped.
using System;
using System.Threading;

namespace CaldavexServices
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            InsuranceServices.Start(int.Parse(args[0]));
            Console.WriteLine("CaldaVex at http://127.0.0.1:{0}/CaldaVex, ValtaVel at http://127.0.0.1:{0}/ValtaVel", args[0]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
