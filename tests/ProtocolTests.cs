using System.Collections.Generic;
using System.IO;
using Thrift.Protocol;
using Thrift.Transport;
using Xunit;

public class ProtocolTests
{
    static byte[] Write(TBase msg)
    {
        MemoryStream stream = new MemoryStream();
        msg.Write(new TBinaryProtocol(new TStreamTransport(null, stream)));
        return stream.ToArray();
    }

    static T Read<T>(byte[] data) where T : TBase, new()
    {
        T msg = new T();
        msg.Read(new TBinaryProtocol(new TStreamTransport(new MemoryStream(data), null)));
        return msg;
    }

    [Fact]
    public void UserInfoWithMapAndListSurvivesTheBinaryProtocol()
    {
        main.mainUserInfo info = new main.mainUserInfo();
        info.User = new main.userData { U_seq = 7, U_name = "guest" };
        info.Score = new Dictionary<int, user.userScore> { { 101, new user.userScore { Music_idx = 101, Score2 = 987654321012L, Grade2 = 3 } } };
        info.Bookmark = new List<main.userBookMark> { new main.userBookMark { Music_idx = 5 }, new main.userBookMark { Music_idx = 9 } };

        main.mainUserInfo back = Read<main.mainUserInfo>(Write(info));

        Assert.Equal(7, back.User.U_seq);
        Assert.Equal("guest", back.User.U_name);
        Assert.Equal(987654321012L, back.Score[101].Score2);
        Assert.Equal((short)3, back.Score[101].Grade2);
        Assert.False(back.Score[101].__isset.score1);
        Assert.Equal(new[] { 5, 9 }, back.Bookmark.ConvertAll(b => b.Music_idx).ToArray());
    }

    [Fact]
    public void UnknownAndMistypedFieldsAreSkipped()
    {
        // A newer server may send fields this client does not know: id 9 holds a nested list of
        // structs, and id 1 arrives with a type other than the one declared.
        MemoryStream stream = new MemoryStream();
        TBinaryProtocol prot = new TBinaryProtocol(new TStreamTransport(null, stream));
        prot.WriteFieldBegin(new TField("extra", TType.List, 9));
        prot.WriteListBegin(new TList(TType.Struct, 1));
        new common.errorRetCode { Code = 4, Errmsg = "x" }.Write(prot);
        prot.WriteFieldBegin(new TField("music_idx", TType.String, 1));
        prot.WriteString("not a number");
        prot.WriteFieldBegin(new TField("flag", TType.I16, 2));
        prot.WriteI16(1);
        prot.WriteFieldStop();

        user.setBookmarkDataList back = Read<user.setBookmarkDataList>(stream.ToArray());

        Assert.False(back.__isset.music_idx);
        Assert.Equal((short)1, back.Flag);
    }
}
