using Syvelin.Helper;
using System;
using System.Drawing;
using System.IO;
using System.Text;
using Xunit;

namespace Tests
{
    public class HelperTests
    {
        public class Sample
        {
            public string Name { get; set; }
            public int Count { get; set; }
        }

        [Fact]
        public void DataHelper_CompressRoundTripsAndRejectsNonGzip()
        {
            byte[] data = Encoding.UTF8.GetBytes(new string('a', 5000) + "end");
            Assert.Equal(data, DataHelper.DeCompress(DataHelper.Compress(data)));
            Assert.Null(DataHelper.DeCompress(new byte[] { 1, 2, 3, 4, 5 }));
        }

        [Fact]
        public void DataHelper_CreateSendStreamLaysOutInstructionLengthPayload()
        {
            byte[] payload = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
            byte[] frame = DataHelper.CreateSendStream(20001, payload);
            Assert.Equal(18, frame.Length);
            Assert.Equal(20001, BitConverter.ToInt32(frame, 0));
            Assert.Equal(10, BitConverter.ToInt32(frame, 4));
            Assert.Equal(payload, Syvelin.Helper.ByteHelper.ByteSplit(frame, 8, 10));
        }

        [Fact]
        public void DataHelper_GetInformationReadsJsonOrGivesDefault()
        {
            Sample sample = DataHelper.getInformation<Sample>(Encoding.UTF8.GetBytes("{\"Name\":\"pc\",\"Count\":3}"));
            Assert.Equal("pc", sample.Name);
            Assert.Equal(3, sample.Count);
            Assert.Null(DataHelper.getInformation<Sample>(Encoding.UTF8.GetBytes("not json {")));
        }

        [Fact]
        public void ImageHelper_BitmapBytesComeBackAsImages()
        {
            using (Bitmap bmp = new Bitmap(5, 3))
            {
                Assert.Equal(new Size(5, 3), ImageHelper.GetImage(ImageHelper.ToBytes(bmp)).Size);
                Assert.Equal(new Size(5, 3), ImageHelper.GetImage(ImageHelper.ToJpegBytes(bmp)).Size);
            }
            Assert.Null(ImageHelper.GetImage(new byte[] { 1, 2, 3 }));
        }

        [Fact]
        public void ImageHelper_GetBytesReadsFile()
        {
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, new byte[] { 9, 8, 7 });
            Assert.Equal(new byte[] { 9, 8, 7 }, ImageHelper.GetBytes(path));
            using (new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read)) // another reader has it open
                Assert.Equal(new byte[] { 9, 8, 7 }, ImageHelper.GetBytes(path));
            File.Delete(path);
        }

        [Fact]
        public void MD5Helper_GivesKnownDigest()
        {
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5Helper.GetMd5String(Encoding.ASCII.GetBytes("abc")));
        }
    }
}
