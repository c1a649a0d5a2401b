// Stand-in for the MWBarcodeScanner SDK (Manatee Works): the scanner opens and decodes a barcode held to the
// camera (Host.HoldBarcode) only when its symbology is active and licensed. The licence check stays in force:
// every key is refused, so nothing is ever licensed and nothing is decoded.
using System.Drawing;
using Android;
using Android.Content;

namespace MWBarcodeScanner
{
    public interface IScanSuccessCallback
    {
        void barcodeDetected(MWResult result);
    }

    public class MWResult
    {
        public string text;
        public string typeText;
    }

    public class Scanner
    {
        /// <summary>The scanner showing the camera, null when none is.</summary>
        internal static Scanner Open;
        IScanSuccessCallback callback;
        bool paused;
        public bool closeScannerOnDecode = true;

        public Scanner(Context context) { }

        public void setInterfaceOrientation(string orientation) { }

        public void ScanWithCallback(IScanSuccessCallback callback)
        {
            this.callback = callback;
            paused = false;
            Open = this;
            Host.Show("Scanner opened");
        }

        /// <summary>Scanning goes on after a decode when the scanner stays open.</summary>
        public void resumeScanning() { paused = false; }

        internal void Hold(string text, string type)
        {
            if (paused) return;
            int mask = BarcodeConfig.MaskOf(type);
            if ((BarcodeConfig.active & mask) == 0) { Host.Show("Scanner: " + type + " not active, barcode not decoded"); return; }
            if ((BarcodeConfig.licensed & mask) == 0) { Host.Show("Scanner: unlicensed, barcode not decoded"); return; }
            if (closeScannerOnDecode) Open = null; else paused = true;
            callback.barcodeDetected(new MWResult { text = text, typeText = type });
        }
    }

    public static class BarcodeConfig
    {
        public const int MWB_RT_OK = 0;
        public const int MWB_RT_FAIL = -1;

        public const int MWB_CODE_MASK_QR = 0x1;
        public const int MWB_CODE_MASK_DM = 0x2;
        public const int MWB_CODE_MASK_RSS = 0x4;
        public const int MWB_CODE_MASK_39 = 0x8;
        public const int MWB_CODE_MASK_EANUPC = 0x10;
        public const int MWB_CODE_MASK_128 = 0x20;
        public const int MWB_CODE_MASK_PDF = 0x40;
        public const int MWB_CODE_MASK_AZTEC = 0x80;
        public const int MWB_CODE_MASK_25 = 0x100;
        public const int MWB_CODE_MASK_93 = 0x200;
        public const int MWB_CODE_MASK_CODABAR = 0x400;
        public const int MWB_CODE_MASK_DOTCODE = 0x800;
        public const int MWB_CODE_MASK_11 = 0x1000;
        public const int MWB_CODE_MASK_MSI = 0x2000;

        public const int MWB_SCANDIRECTION_HORIZONTAL = 0x1;
        public const int MWB_SCANDIRECTION_VERTICAL = 0x2;
        public const int MWP_PARSER_MASK_NONE = 0;

        internal static int active;
        /// <summary>Symbologies whose licence was accepted: none, since every key is refused.</summary>
        internal static int licensed;

        static readonly string[] names = { "QR", "Datamatrix", "RSS", "Code 39", "EAN/UPC", "Code 128", "PDF417", "Aztec", "Code 25", "Code 93", "Codabar", "Dotcode", "Code 11", "MSI" };

        /// <summary>The mask of a symbology by its type name (as MWResult.typeText gives it), 0 when unknown.</summary>
        internal static int MaskOf(string type)
        {
            int i = System.Array.FindIndex(names, n => string.Equals(n, type, System.StringComparison.OrdinalIgnoreCase));
            return i < 0 ? 0 : 1 << i;
        }

        /// <summary>Refuses every licence key: registers nothing.</summary>
        public static int MWB_registerCode(int codeMask, string userName, string key) => MWB_RT_FAIL;

        /// <summary>Refuses every licence key: registers nothing.</summary>
        public static int MWP_registerParser(int parserMask, string userName, string key) => MWB_RT_FAIL;

        public static int MWB_setActiveCodes(int codeMask) { active = codeMask; return MWB_RT_OK; }
        public static int MWB_setDirection(int direction) => MWB_RT_OK;
        public static int MWBsetScanningRect(int codeMask, RectangleF rect) => MWB_RT_OK;
        public static int MWB_setLevel(int level) => MWB_RT_OK;
        /// <summary>The stand-in's version, 1.0.0.</summary>
        public static int MWB_getLibVersion() => 0x010000;
    }

    public class ScannerActivity : Android.App.Activity
    {
        /// <summary>Parsers need a licence too, and none is accepted, so the mask changes nothing.</summary>
        public static void setParserMask(int mask) { }
    }
}

namespace Android
{
    public static partial class Host
    {
        /// <summary>A barcode of this type (e.g. "QR", "Code 128") is held to the camera of the open scanner.</summary>
        public static void HoldBarcode(string text, string type) { MWBarcodeScanner.Scanner.Open?.Hold(text, type); }
    }
}
