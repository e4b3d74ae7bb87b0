// Stand-in for the Suprema fingerprint SDK's scanner classes (not served by NuGet). The scanner is
// a device, so this is a plain stand-in with one scanner whose finger is the image file named by
// the environment variable SCANNER_STUB_IMAGE. Quality, templates and image files are computed
// from that image (FingerprintTemplate.cs).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;

namespace Suprema
{
    public delegate int UFScannerCaptureEventHandler(object sender, UFScannerCaptureEventArgs e);

    public class UFScannerCaptureEventArgs : EventArgs
    {
        public UFScannerCaptureEventArgs(bool fingerOn, Bitmap imageFrame)
        {
            FingerOn = fingerOn;
            ImageFrame = imageFrame;
        }

        public bool FingerOn { get; }
        public Bitmap ImageFrame { get; }
    }

    public class UFScannerManager
    {
        public UFScannerManager(object owner) { }

        public UFScanners Scanners { get; } = new UFScanners();

        public UFS_STATUS Init()
        {
            // One scanner is added whether or not any device is attached, where the SDK lists only
            // the scanners it finds; a repeated Init or Update keeps that single scanner.
            if (Scanners.Count == 0)
                Scanners.Add(new UFScanner());
            return UFS_STATUS.OK;
        }

        public UFS_STATUS Update() => Init();

        public UFS_STATUS Uninit()
        {
            Scanners.Clear();
            return UFS_STATUS.OK;
        }
    }

    public class UFScanners : List<UFScanner>
    {
        public UFScanner this[IntPtr handle] => Find(scanner => scanner.Handle == handle);
    }

    public class UFScanner
    {
        private readonly object gate = new object();
        private byte[] capturedImage;
        private int capturedWidth, capturedHeight;

        public IntPtr Handle { get; } = new IntPtr(1);
        public string ID => "STUB-SCANNER-1";
        public string Serial => "STUB-0001";
        public string CompanyID => "Stand-in";
        public UFS_SCANNER_TYPE ScannerType => UFS_SCANNER_TYPE.UFS_SCANNER_TYPE_SFR300V2;
        /// <summary>
        /// Timeout, Brightness, Sensitivity, DetectCore, TemplateSize, UseSIF, DetectFake and
        /// LFDType are only stored here and nothing reads them, while the SDK applies such settings
        /// to the device and its extraction.
        /// </summary>
        public int Timeout { get; set; }
        public int Brightness { get; set; }
        public int Sensitivity { get; set; }
        public bool DetectCore { get; set; }
        public int TemplateSize { get; set; }
        public int nTemplateType { get; set; }
        public bool UseSIF { get; set; }
        public int DetectFake { get; set; }
        public int LFDType { get; set; }
        public bool IsCapturing { get; private set; }

        public event UFScannerCaptureEventHandler CaptureEvent;

        public UFS_STATUS ClearCaptureImageBuffer()
        {
            lock (gate)
                capturedImage = null;
            return UFS_STATUS.OK;
        }

        /// <summary>Raises CaptureEvent from its own thread, frame after frame, until a handler
        /// returns 0 or AbortCapturing is called; after an abort the handlers hear once more, with no
        /// finger, so that they can end their wait.</summary>
        public UFS_STATUS StartCapturing()
        {
            lock (gate)
            {
                if (IsCapturing)
                    return UFS_STATUS.UFS_ERROR_ALREADY_START_CAPTURING;
                IsCapturing = true;
            }
            new Thread(Capture) { IsBackground = true }.Start();
            return UFS_STATUS.OK;
        }

        public UFS_STATUS AbortCapturing()
        {
            IsCapturing = false;
            return UFS_STATUS.OK;
        }

        private void Capture()
        {
            while (IsCapturing)
            {
                var args = new UFScannerCaptureEventArgs(false, null);
                Bitmap frame = null;
                string path = Environment.GetEnvironmentVariable("SCANNER_STUB_IMAGE");
                if (!string.IsNullOrEmpty(path) && File.Exists(path))
                {
                    frame = new Bitmap(new MemoryStream(File.ReadAllBytes(path)));
                    UFExtractor.LoadImageFromBMPBuffer(frame, out byte[] grey, out int width, out int height);
                    lock (gate)
                    {
                        capturedImage = grey;
                        capturedWidth = width;
                        capturedHeight = height;
                    }
                    args = new UFScannerCaptureEventArgs(true, frame);
                }
                if (!IsCapturing)
                    args = new UFScannerCaptureEventArgs(false, null);
                RaiseCaptureEvent(args);
                frame?.Dispose();
                if (!IsCapturing)
                    break;
                Thread.Sleep(100);
            }
        }

        /// <summary>Capturing ends as soon as a handler returns 0.</summary>
        private void RaiseCaptureEvent(UFScannerCaptureEventArgs args)
        {
            var handlers = CaptureEvent;
            if (handlers == null)
                return;
            foreach (UFScannerCaptureEventHandler handler in handlers.GetInvocationList())
            {
                if (handler(this, args) == 0)
                {
                    IsCapturing = false;
                    return;
                }
            }
        }

        /// <summary>
        /// Quality here is the image's contrast (its standard deviation, capped at 100), not the
        /// SDK's fingerprint quality measure, so any sharp image scores high even without ridges.
        /// </summary>
        public UFS_STATUS GetFPQuality(byte[] image, int width, int height, out int quality)
        {
            quality = FingerprintTemplate.Quality(image, width, height);
            return UFS_STATUS.OK;
        }

        /// <summary>Writes the captured image in the stand-in's own image format; real WSQ
        /// compression is not done, so the ratio is not used.</summary>
        public UFS_STATUS SaveCaptureImageBufferToWSQ(string path, float ratio)
        {
            lock (gate)
            {
                if (capturedImage == null)
                    return UFS_STATUS.UFS_ERROR_NO_FINGER;
                File.WriteAllBytes(path, FingerprintTemplate.ToImageFile(capturedImage, capturedWidth, capturedHeight));
            }
            return UFS_STATUS.OK;
        }

        /// <summary>Puts the captured image's template into the buffer (at most bufferSize bytes) and
        /// gives its size and its enroll quality.</summary>
        public UFS_STATUS ExtractEx(int bufferSize, byte[] template, out int templateSize, out int enrollQuality)
        {
            templateSize = 0;
            enrollQuality = 0;
            byte[] extracted;
            lock (gate)
            {
                if (capturedImage == null)
                    return UFS_STATUS.UFS_ERROR_NO_FINGER;
                extracted = FingerprintTemplate.Extract(capturedImage, capturedWidth, capturedHeight, out enrollQuality);
            }
            if (extracted == null)
                return UFS_STATUS.UFS_ERROR_EXTRACTION;
            if (template == null || extracted.Length > Math.Min(bufferSize, template.Length))
                return UFS_STATUS.UFS_ERROR_INVALID_PARAMETER;
            extracted.CopyTo(template, 0);
            templateSize = extracted.Length;
            return UFS_STATUS.OK;
        }
    }

    public static class UFExtractor
    {
        /// <summary>The frame as one grey byte a pixel, row after row.</summary>
        public static UFE_STATUS LoadImageFromBMPBuffer(Bitmap image, out byte[] grey, out int width, out int height)
        {
            width = image.Width;
            height = image.Height;
            grey = new byte[width * height];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    Color pixel = image.GetPixel(x, y);
                    grey[y * width + x] = (byte)((pixel.R * 299 + pixel.G * 587 + pixel.B * 114) / 1000);
                }
            }
            return UFE_STATUS.OK;
        }
    }

    public class UFMatcher : IDisposable
    {
        public int nTemplateType { get; set; }

        public UFM_STATUS VerifyEx(byte[] template1, int size1, byte[] template2, int size2, out float score, out bool verified)
        {
            score = FingerprintTemplate.Similarity(template1, size1, template2, size2);
            verified = score >= FingerprintTemplate.MatchScore;
            return UFM_STATUS.OK;
        }

        public void Dispose() { }
    }
}
