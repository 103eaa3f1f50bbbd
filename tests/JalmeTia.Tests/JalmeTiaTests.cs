/*
 * Exercises JalmeTia's marshalling helpers, buffer wrapper, value types and adapter bridge in
 * unsafe code over memory from Marshal.AllocHGlobal. RoundTrip writes with one Marshalling helper,
 * reads back with its partner and checks that each side moved the cursor by exactly the helper's
 * Size. The buffer tests wrap a zeroed TorlaRel.Buffer in a JalmeTia.Buffer and read its Size and
 * Capacity fields directly. Echo subclasses ObjectAdapter so that calls through AdapterBridge's
 * static entry points can be seen reaching its managed overrides.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JalmeTia;
using Xunit;

namespace JalmeTia.Tests
{
    public unsafe class JalmeTiaTests
    {
        /// <summary>
        /// The cursor is passed by ref so each marshal or demarshal call can advance it past what
        /// it handled.
        /// </summary>
        private delegate void Step(ref IntPtr pos);

        // Writes with one step and reads back with the other; both must use exactly size bytes.
        private static void RoundTrip(uint size, Step write, Step read)
        {
            // The 16 spare bytes keep a small overrun inside owned memory, so it shows up as a
            // failed length check.
            IntPtr memory = Marshal.AllocHGlobal((int)size + 16);
            try
            {
                IntPtr pos = memory;
                write(ref pos);
                Assert.Equal((long)size, pos.ToInt64() - memory.ToInt64());
                pos = memory;
                read(ref pos);
                Assert.Equal((long)size, pos.ToInt64() - memory.ToInt64());
            }
            finally
            {
                Marshal.FreeHGlobal(memory);
            }
        }

        /// <summary>
        /// Zeroing the struct starts Size and Capacity at 0 before any wrapper touches it.
        /// </summary>
        private static TorlaRel.Buffer* NewNativeBuffer()
        {
            TorlaRel.Buffer* buffer = (TorlaRel.Buffer*)Marshal.AllocHGlobal(sizeof(TorlaRel.Buffer));
            *buffer = default(TorlaRel.Buffer);
            return buffer;
        }

        private sealed class Echo : ObjectAdapter
        {
            public bool Deleted;

            public override int CallMethod(uint methodID, JalmeTia.Buffer request, JalmeTia.Buffer reply, ProtocolEngine protocolEngine)
            {
                // The reply is sized to the request first, so the copy below has room. Returning
                // methodID plus the engine's request size lets the caller confirm that both
                // arguments arrived.
                reply.SetSize(request.GetNativePtr()->Size);
                System.Buffer.MemoryCopy(request.Ptr().ToPointer(), reply.Ptr().ToPointer(), reply.GetNativePtr()->Size, request.GetNativePtr()->Size);
                return (int)(methodID + protocolEngine.GetMsgCallRequestSize());
            }

            public override void Type(out string typeName, out int majorVersion, out int minorVersion)
            {
                typeName = "Echo";
                majorVersion = 1;
                minorVersion = 2;
            }

            public override IntPtr Object() => new IntPtr(42);

            public override void Delete() => Deleted = true;
        }

        [Fact]
        public void EveryMarshallerKindRoundTripsInTheBytesItsSizeCounts()
        {
            int number = 0;
            // -70000 falls outside 16 bits, so a correct result shows both width and sign
            // survived.
            RoundTrip(Marshalling.IntMarshaller.Size(), (ref IntPtr p) => Marshalling.IntMarshaller.Marshal(ref p, -70000), (ref IntPtr p) => Marshalling.IntMarshaller.Demarshal(ref p, out number));
            Assert.Equal(-70000, number);

            ulong big = 0;
            // ulong.MaxValue - 1 has nearly every bit set, so a truncated 64-bit path would show.
            RoundTrip(Marshalling.ULongMarshaller.Size(), (ref IntPtr p) => Marshalling.ULongMarshaller.Marshal(ref p, ulong.MaxValue - 1), (ref IntPtr p) => Marshalling.ULongMarshaller.Demarshal(ref p, out big));
            Assert.Equal(ulong.MaxValue - 1, big);

            bool flag = false;
            double value = 0;
            // Two values are written back to back, so the expected length is the sum of their
            // sizes.
            RoundTrip(Marshalling.BooleanMarshaller.Size() + Marshalling.DoubleMarshaller.Size(),
                (ref IntPtr p) => { Marshalling.BooleanMarshaller.Marshal(ref p, true); Marshalling.DoubleMarshaller.Marshal(ref p, 2.5); },
                (ref IntPtr p) => { Marshalling.BooleanMarshaller.Demarshal(ref p, out flag); Marshalling.DoubleMarshaller.Demarshal(ref p, out value); });
            Assert.True(flag);
            Assert.Equal(2.5, value);

            short[] shorts = new short[3];
            // The size is taken from a three-element array, and Demarshal fills the existing array
            // passed by ref.
            RoundTrip(Marshalling.ShortMarshaller.Size(new short[3]), (ref IntPtr p) => Marshalling.ShortMarshaller.Marshal(ref p, new short[] { -1, 2, 300 }), (ref IntPtr p) => Marshalling.ShortMarshaller.Demarshal(ref p, ref shorts));
            Assert.Equal(new short[] { -1, 2, 300 }, shorts);

            List<byte> bytes = null;
            RoundTrip(Marshalling.ByteMarshaller.Size(new List<byte> { 1, 2 }), (ref IntPtr p) => Marshalling.ByteMarshaller.Marshal(ref p, new List<byte> { 1, 2 }), (ref IntPtr p) => Marshalling.ByteMarshaller.Demarshal(ref p, out bytes));
            Assert.Equal(new byte[] { 1, 2 }, bytes);

            List<uint>[] lists = new List<uint>[2];
            List<uint>[] written = { new List<uint> { 7 }, new List<uint>() };
            // The second list is empty, so a zero-length entry must round-trip as well.
            RoundTrip(Marshalling.UIntMarshaller.Size(written), (ref IntPtr p) => Marshalling.UIntMarshaller.Marshal(ref p, written), (ref IntPtr p) => Marshalling.UIntMarshaller.Demarshal(ref p, ref lists));
            Assert.Equal(new uint[] { 7 }, lists[0]);
            Assert.Empty(lists[1]);

            List<string> texts = null;
            // Non-ASCII letters and an empty string both need to survive the encoding.
            List<string> words = new List<string> { "Grüße", "" };
            RoundTrip(Marshalling.StringMarshaller.Size(words), (ref IntPtr p) => Marshalling.StringMarshaller.Marshal(ref p, words), (ref IntPtr p) => Marshalling.StringMarshaller.Demarshal(ref p, out texts));
            Assert.Equal(words, texts);

            string wide = null;
            RoundTrip(Marshalling.WStringMarshaller.Size("Ωmega"), (ref IntPtr p) => Marshalling.WStringMarshaller.Marshal(ref p, "Ωmega"), (ref IntPtr p) => Marshalling.WStringMarshaller.Demarshal(ref p, out wide));
            Assert.Equal("Ωmega", wide);

            Blob blob = null;
            using (Blob written2 = new Blob(new byte[] { 9, 8, 7 }))
            {
                RoundTrip(Marshalling.BlobMarshaller.Size(written2), (ref IntPtr p) => Marshalling.BlobMarshaller.Marshal(ref p, written2), (ref IntPtr p) => Marshalling.BlobMarshaller.Demarshal(ref p, out blob));
            }
            // The blob read back still holds the bytes after the written blob was disposed.
            Assert.Equal(new byte[] { 9, 8, 7 }, blob.PeekData());
            Assert.Equal(3UL, blob.GetSize());
            blob.Dispose();
        }

        [Fact]
        public void BufferGrowsTakesItsSizeAndDropsItsFront()
        {
            TorlaRel.Buffer* native = NewNativeBuffer();
            JalmeTia.Buffer buffer = new JalmeTia.Buffer(new IntPtr(native));

            // ReserveCapacity returns 0 here and sets the capacity to exactly the amount asked
            // for.
            Assert.Equal(0, buffer.ReserveCapacity(16));
            Assert.Equal(16UL, native->Capacity);
            buffer.SetSize(4);
            byte* data = (byte*)buffer.Ptr();
            for (byte i = 0; i < 4; i++)
            {
                data[i] = (byte)(i + 1);
            }

            // Dropping one byte from the front turns 1,2,3,4 into 2,3,4.
            buffer.PopFront(1);
            Assert.Equal(3UL, native->Size);
            Assert.Equal(2, ((byte*)buffer.Ptr())[0]);

            // Growing the size to 100 keeps the existing bytes: index 2 still holds 4.
            buffer.SetSize(100);
            Assert.True(native->Capacity >= 100);
            Assert.Equal(4, ((byte*)buffer.Ptr())[2]);
            // Asking to drop more than the size empties the buffer rather than failing.
            buffer.PopFront(500);
            Assert.Equal(0UL, native->Size);
        }

        [Fact]
        public void BlobLookupNameAndHeaderTagsHoldTheirData()
        {
            byte[] data = { 1, 2, 3, 4 };
            using (Blob blob = new Blob(data))
            {
                Assert.Equal(4UL, blob.GetSize());
                // PeekData returns the very array the blob was built from, not a copy.
                Assert.Same(data, blob.PeekData());
                byte[] copy = new byte[2];
                fixed (byte* target = copy)
                {
                    blob.CopyTo(new IntPtr(target), 2);
                }
                Assert.Equal(new byte[] { 1, 2 }, copy);
            }

            using (LookupInfo lookupInfo = new LookupInfo())
            {
                // Setting the name a second time replaces the first value.
                lookupInfo.ObjectName = "Calculator";
                lookupInfo.ObjectName = "Gateway";
                Assert.Equal("Gateway", lookupInfo.ObjectName);
                // A second Dispose frees nothing again.
                lookupInfo.Dispose();
            }

            using (MsgCallResponse response = new MsgCallResponse())
            using (MsgCallRequest2 request = new MsgCallRequest2())
            {
                // Each message type starts with its own tag, and the tag can be overwritten.
                Assert.Equal(MsgHeader.kTagCallReply, response.Tag);
                Assert.Equal(MsgHeader.kTagCallRequest, request.Tag);
                response.Tag = MsgHeader.kTagOutOfMemoryInCallRequest;
                Assert.Equal(MsgHeader.kTagOutOfMemoryInCallRequest, response.Tag);
            }
        }

        [Fact]
        public void ObjectAdapterIsReachedThroughItsBridge()
        {
            Echo echo = new Echo();
            // An adapter's NativePtr points at the AdapterBridge that native callers use.
            AdapterBridge* bridge = (AdapterBridge*)echo.NativePtr;
            TorlaRel.Buffer* request = NewNativeBuffer();
            TorlaRel.Buffer* reply = NewNativeBuffer();
            IntPtr engine = Marshal.AllocHGlobal(16);
            // Sizing through the wrapper gives the native buffer storage for the two request
            // bytes.
            new JalmeTia.Buffer(new IntPtr(request)).SetSize(2);
            request->Data[0] = 5;
            request->Data[1] = 6;

            // Method 3 comes back as 3 plus MsgCallRequestMarshaller.Size(), which shows the
            // bridge passed both the id and the engine through to Echo.
            Assert.Equal(3 + (int)Marshalling.MsgCallRequestMarshaller.Size(), AdapterBridge.CallMethod(bridge, 3, request, reply, engine));
            Assert.Equal(2UL, reply->Size);
            Assert.Equal(6, reply->Data[1]);

            AdapterBridge.Type(bridge, out string typeName, out int major, out int minor);
            Assert.Equal(("Echo", 1, 2), (typeName, major, minor));
            Assert.Equal(new IntPtr(42), AdapterBridge.Object(bridge));
            AdapterBridge.Delete(bridge);
            Assert.True(echo.Deleted);
        }
    }
}
