using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Linq;
using TORRIFEN.Extensions;
using UnityEngine;
using Xunit;

public class HelpersTests : EngineTest
{
	private static WWW Fetch(string path, string body)
	{
		StandIns.GameServer.Start();
		// A null body makes the WWW a GET, and a body makes it a POST.
		WWW www = new WWW("http://127.0.0.1:" + StandIns.GameServer.DefaultPort + path, body == null ? null : Encoding.UTF8.GetBytes(body), null);
		// WWW completes over later frames, so frames are run until isDone.
		RunUntil(() => www.isDone);
		return www;
	}

	[Fact]
	public void WWWExtensionReadsTheReplysStatusHashLengthTypeAndCookies()
	{
		WWW login = Fetch("/gameserver/2_0f/default.ashx?op=Login", "Username=player1&Password=golf123");
		List<string> logged = new List<string>();
		// Capturing the log checks that DebugResponseHeaders writes one message, which must
		// include the MD5 header line.
		Application.LogCallback capture = (text, stack, type) => logged.Add(text);
		Application.logMessageReceived += capture;
		try
		{
			login.DebugResponseHeaders();
		}
		finally
		{
			// The handler is detached in finally so it cannot collect other tests' logs.
			Application.logMessageReceived -= capture;
		}

		Assert.Equal(200, login.GetHttpStatusCode());
		Assert.True(login.IsContentValid());
		Assert.True(login.IsCompleteResponse());
		Assert.Equal("text/xml", login.GetContentType());
		Assert.Null(login.GetContentEncoding());
		// The login XML's TorrifenCookie attribute is the value the Set-Cookie header should carry
		// under the TORRIFEN name.
		string cookie = XDocument.Parse(login.text).Root.Attribute("TorrifenCookie").Value;
		Assert.Equal("TORRIFEN=" + cookie, login.GetResponseCookie("TORRIFEN"));
		Assert.Contains("  CONTENT-MD5: " + login.responseHeaders["CONTENT-MD5"], Assert.Single(logged));

		// On a 404 with no cookie or Location header, both lookups return null instead of
		// throwing.
		WWW missing = Fetch("/nowhere", null);
		Assert.Equal(404, missing.GetHttpStatusCode());
		Assert.Null(missing.GetResponseCookie("TORRIFEN"));
		Assert.Null(missing.GetLocation());
	}

	[Fact]
	public void BinaryReaderExtensionReadsBigEndianNumbers()
	{
		// 42 bytes = 2 + 2 + 4 + 4 + 8 + 8 + 4 + 8 + 2, one field after another with no gaps.
		byte[] data = new byte[42];
		BinaryPrimitives.WriteInt16BigEndian(data.AsSpan(0), -2);
		BinaryPrimitives.WriteUInt16BigEndian(data.AsSpan(2), 0xABCD);
		BinaryPrimitives.WriteInt32BigEndian(data.AsSpan(4), -123456789);
		BinaryPrimitives.WriteUInt32BigEndian(data.AsSpan(8), 0xDEADBEEF);
		BinaryPrimitives.WriteInt64BigEndian(data.AsSpan(12), -1234567890123456789L);
		BinaryPrimitives.WriteUInt64BigEndian(data.AsSpan(20), 0x0123456789ABCDEFUL);
		BinaryPrimitives.WriteSingleBigEndian(data.AsSpan(28), 1.5f);
		BinaryPrimitives.WriteDoubleBigEndian(data.AsSpan(32), Math.PI);
		// The trailing Int16 shows that each earlier read consumed exactly its own width.
		BinaryPrimitives.WriteInt16BigEndian(data.AsSpan(40), 0x1234);
		BinaryReader reader = new BinaryReader(new MemoryStream(data));

		Assert.Equal((short)-2, reader.ReadBeInt16());
		Assert.Equal((ushort)0xABCD, reader.ReadBeUInt16());
		Assert.Equal(-123456789, reader.ReadBeInt32());
		Assert.Equal(0xDEADBEEF, reader.ReadBeUInt32());
		Assert.Equal(-1234567890123456789L, reader.ReadBeInt64());
		Assert.Equal(0x0123456789ABCDEFUL, reader.ReadBeUInt64());
		// Exact float and double equality holds because the bytes hold these exact bit patterns.
		Assert.Equal(1.5f, reader.ReadBeSingle());
		Assert.Equal(Math.PI, reader.ReadBeDouble());
		Assert.Equal((short)0x1234, reader.ReadBeInt16());
	}
}
