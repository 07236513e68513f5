// Stand-in for the game's servers: starts the web API/file server and the room server on
// 127.0.0.1 and runs until standard input closes or a line "quit" is read.
//   dotnet run --project stubs/GameServer -- <http port> <room port> <data folder>
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length < 3)
        {
            Console.Error.WriteLine("usage: GameServer <http port> <room port> <data folder>");
            return 2;
        }
        ApiServer api = new ApiServer(args[2], int.Parse(args[0]));
        api.Start();
        RoomServer room = new RoomServer(int.Parse(args[1]), args[2]);
        room.Start();
        Console.WriteLine("[server] api " + api.BaseURL + ", room 127.0.0.1:" + room.Port);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") { }
        api.Stop();
        room.Stop();
        return 0;
    }
}
