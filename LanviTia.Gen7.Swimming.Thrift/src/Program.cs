/*
 * Entry point that only prints a notice and waits for a key press before exiting; args are
 * ignored.
 */
using System;

using Polly;
using Thrift.Protocol;
using Thrift.Transport;
using Thrift.Transport.Client;

using Microsoft.Extensions.Logging;


namespace LanviTia.Gen7.Swimming.Thrift
{
	class Program
	{
        static void Main(string[] args)
        {
			Console.WriteLine("This program was not inteded to be ran directly");
			Console.ReadKey();
		}
	}
}
