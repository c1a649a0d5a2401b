using Android.Content;
using Android.Media;
using IXDETIX.XamarinForms.Helpers;
using MWBarcodeScanner;
using System;
using System.Drawing;
using System.Text;
using Xamarin.Forms;

[assembly: Dependency(typeof(IXDETIX.XamarinForms.Droid.Helpers.PCLScanInterface))]
namespace IXDETIX.XamarinForms.Droid.Helpers
{
    /// <summary>
    /// Wraps the barcode scanner and forwards each decoded text and its type name to the receiver
    /// registered in shared code.
    /// </summary>
    public class PCLScanInterface : IScanInterface, IScanSuccessCallback
    {
        MWBarcodeScanner.Scanner scanner;
        Action<string, string> _Receiver;

        public void Scan(bool IsContinuous)
        {
            // A new scanner is created and the decoder re-registered on every Scan call.
            scanner = new MWBarcodeScanner.Scanner(Forms.Context);
            scanner.setInterfaceOrientation("Portrait");
            customDecoderInit();

            // In continuous mode the scanner stays open and is resumed after each result in
            // barcodeDetected.
            scanner.closeScannerOnDecode = !IsContinuous;
            this.scanner.ScanWithCallback(this);
        }

        #region IScanSuccessCallback Impl

        void IScanSuccessCallback.barcodeDetected(MWResult result)
        {
            if (result != null)
            {
                // SetReceiveScan must be called before scanning; otherwise _Receiver is null here.
                _Receiver(result.text.ToString(), result.typeText.ToString());
                if (!this.scanner.closeScannerOnDecode)
                {
                    this.scanner.resumeScanning();
                }
            }
        }

        #endregion

        public void SetReceiveScan(Action<string, string> Receiver)
        {
            _Receiver = Receiver;
        }



        #region Constructor


        public PCLScanInterface()
        {

        }


        #endregion

        /// <summary>
        /// Alternative setup that activates only DataMatrix and QR with horizontal landscape
        /// rectangles; Scan uses customDecoderInit instead.
        /// </summary>
        public static void glassDecoderInit()
        {
            Console.WriteLine("Decoder initialization");
            // register your user name, key 39 barcode
            BarcodeConfig.MWB_registerCode(
                    BarcodeConfig.MWB_CODE_MASK_39,
                    "licensee@company.example",
                    "GLASS_CODE39_LICENSE_KEY");

            // register your user name, key 93 barcode
            BarcodeConfig.MWB_registerCode(
                    BarcodeConfig.MWB_CODE_MASK_93,
                     "licensee@company.example",
                    "GLASS_CODE93_LICENSE_KEY");

            // register your user name, key for 25 barcodes
            BarcodeConfig.MWB_registerCode(
                    BarcodeConfig.MWB_CODE_MASK_25,
                     "licensee@company.example",
                    "GLASS_CODE25_LICENSE_KEY");

            // register your user name, key for 128 barcodes
            BarcodeConfig.MWB_registerCode(
                    BarcodeConfig.MWB_CODE_MASK_128,
                     "licensee@company.example",
                    "GLASS_CODE128_LICENSE_KEY");

            // register your user name, key for AZTEC barcodes
            BarcodeConfig.MWB_registerCode(
                    BarcodeConfig.MWB_CODE_MASK_AZTEC,
                    "licensee@company.example",
                    "key");

            // register your user name, key for CODE11 barcodes
            BarcodeConfig.MWB_registerCode(
                    BarcodeConfig.MWB_CODE_MASK_11,
                     "licensee@company.example",
                    "GLASS_CODE11_LICENSE_KEY");

            // register your user name, key for DATAMATRIX barcodes
            BarcodeConfig.MWB_registerCode(
                    BarcodeConfig.MWB_CODE_MASK_DM,
                    "licensee@company.example",
                    "key");

            // register your user name, key for EANUPC barcodes
            BarcodeConfig.MWB_registerCode(
                   BarcodeConfig.MWB_CODE_MASK_EANUPC,
                    "licensee@company.example",
                    "GLASS_EANUPC_LICENSE_KEY");

            // register your user name, key for QR barcodes
            BarcodeConfig.MWB_registerCode(
                    BarcodeConfig.MWB_CODE_MASK_QR,
                    "licensee@company.example",
                    "GLASS_QR_LICENSE_KEY");

            // register your user name, key for PDF417 barcodes
            BarcodeConfig.MWB_registerCode(
                    BarcodeConfig.MWB_CODE_MASK_PDF,
                    "licensee@company.example",
                    "key");

            // register your user name, key for RSS barcodes
            BarcodeConfig.MWB_registerCode(
                    BarcodeConfig.MWB_CODE_MASK_RSS,
                     "licensee@company.example",
                    "GLASS_RSS_LICENSE_KEY");

            // register your user name, key for Codabar barcodes
            BarcodeConfig.MWB_registerCode(
                    BarcodeConfig.MWB_CODE_MASK_CODABAR,
                     "licensee@company.example",
                    "GLASS_CODABAR_LICENSE_KEY");

            // register your user name, key for Dotcode barcodes
            BarcodeConfig.MWB_registerCode(
                    BarcodeConfig.MWB_CODE_MASK_DOTCODE,
                    "licensee@company.example",
                    "key");

            // register your user name, key for MSI barcodes
            BarcodeConfig.MWB_registerCode(
                    BarcodeConfig.MWB_CODE_MASK_MSI,
                     "licensee@company.example",
                    "GLASS_MSI_LICENSE_KEY");

            // activate the active barcodes... for this sample DM+QR codes
            BarcodeConfig.MWB_setActiveCodes(BarcodeConfig.MWB_CODE_MASK_DM | BarcodeConfig.MWB_CODE_MASK_QR);
            // set the scanning direction... horizontal for this sample 
            BarcodeConfig.MWB_setDirection(BarcodeConfig.MWB_SCANDIRECTION_HORIZONTAL);
            // set the scanning rectangle based on scan direction
            BarcodeConfig.MWBsetScanningRect(BarcodeConfig.MWB_CODE_MASK_25, RECT_LANDSCAPE_1D);//RECT_PORTRAIT_1D or RECT_LANDSCAPE_1D
            BarcodeConfig.MWBsetScanningRect(BarcodeConfig.MWB_CODE_MASK_39, RECT_LANDSCAPE_1D);
            BarcodeConfig.MWBsetScanningRect(BarcodeConfig.MWB_CODE_MASK_93, RECT_LANDSCAPE_1D);
            BarcodeConfig.MWBsetScanningRect(BarcodeConfig.MWB_CODE_MASK_128, RECT_LANDSCAPE_1D);
            BarcodeConfig.MWBsetScanningRect(BarcodeConfig.MWB_CODE_MASK_AZTEC, RECT_LANDSCAPE_2D);//RECT_FULL_2D or RECT_LANDSCAPE_2D
            BarcodeConfig.MWBsetScanningRect(BarcodeConfig.MWB_CODE_MASK_DM, RECT_LANDSCAPE_2D);//RECT_FULL_2D or RECT_LANDSCAPE_2D
            BarcodeConfig.MWBsetScanningRect(BarcodeConfig.MWB_CODE_MASK_EANUPC, RECT_LANDSCAPE_1D);//RECT_PORTRAIT_1D or RECT_LANDSCAPE_1D
            BarcodeConfig.MWBsetScanningRect(BarcodeConfig.MWB_CODE_MASK_PDF, RECT_LANDSCAPE_1D);//RECT_PORTRAIT_1D or RECT_LANDSCAPE_1D
            BarcodeConfig.MWBsetScanningRect(BarcodeConfig.MWB_CODE_MASK_QR, RECT_LANDSCAPE_2D);
            BarcodeConfig.MWBsetScanningRect(BarcodeConfig.MWB_CODE_MASK_RSS, RECT_LANDSCAPE_1D);
            BarcodeConfig.MWBsetScanningRect(BarcodeConfig.MWB_CODE_MASK_CODABAR, RECT_LANDSCAPE_1D);//RECT_LANDSCAPE_1D or RECT_PORTRAIT_1D
            BarcodeConfig.MWB_setLevel(2);

            // display the library version
            int version = BarcodeConfig.MWB_getLibVersion();
            // The version packs major, minor and release into bytes; 0x010203 prints as 1.2.3.
            int major = version >> 16;
            int minor = (version >> 8) & 0x00ff;
            int release = version & 0x0000ff;
            String strlibver = major.ToString() + "." + minor.ToString() + "." + release.ToString(); ;

            Console.WriteLine("Lib version: " + strlibver);
        }

        /// <summary>
        /// Registers licences, enables 11 symbologies and sets portrait rectangles to match the
        /// portrait orientation set in Scan.
        /// </summary>
        public static void customDecoderInit()
        {
            Console.WriteLine("Decoder initialization");
            // register your user name, key, barcode type 39 license
            BarcodeConfig.MWB_registerCode(
                    BarcodeConfig.MWB_CODE_MASK_39,
                    "licensee@company.example",
                    "CODE39_LICENSE_KEY");

            // register your user name, key, barcode type 93 license
            BarcodeConfig.MWB_registerCode(
                    BarcodeConfig.MWB_CODE_MASK_93,
                    "licensee@company.example",
                    "CODE93_LICENSE_KEY");

            // register your user name, key, barcode type 25 license
            BarcodeConfig.MWB_registerCode(
                    BarcodeConfig.MWB_CODE_MASK_25,
                    "licensee@company.example",
                    "CODE25_LICENSE_KEY");

            // register your user name, key, barcode type 128 license
            BarcodeConfig.MWB_registerCode(
                    BarcodeConfig.MWB_CODE_MASK_128,
                    "licensee@company.example",
                    "CODE128_LICENSE_KEY");

            // register your user name, key, barcode type AZTEC license
            BarcodeConfig.MWB_registerCode(
                    BarcodeConfig.MWB_CODE_MASK_AZTEC,
                    "licensee@company.example",
                    "key");

            // register your user name, key, barcode type CODE11 license
            BarcodeConfig.MWB_registerCode(
                    BarcodeConfig.MWB_CODE_MASK_11,
                    "licensee@company.example",
                    "CODE11_LICENSE_KEY");

            // register your user name, key, barcode type DATAMATRIX license
            BarcodeConfig.MWB_registerCode(
                    BarcodeConfig.MWB_CODE_MASK_DM,
                    "licensee@company.example",
                    "key");

            // register your user name, key, barcode type EANUPC license
            BarcodeConfig.MWB_registerCode(
                    BarcodeConfig.MWB_CODE_MASK_EANUPC,
                    "licensee@company.example",
                    "EANUPC_LICENSE_KEY");

            // register your user name, key, barcode type QR license
            BarcodeConfig.MWB_registerCode(
                    BarcodeConfig.MWB_CODE_MASK_QR,
                    "licensee@company.example",
                    "QR_LICENSE_KEY");

            // register your user name, key, barcode type PDF417 license
            BarcodeConfig.MWB_registerCode(
                    BarcodeConfig.MWB_CODE_MASK_PDF,
                    "licensee@company.example",
                    "key");

            // register your user name, key, barcode type RSS license
            BarcodeConfig.MWB_registerCode(
                    BarcodeConfig.MWB_CODE_MASK_RSS,
                    "licensee@company.example",
                    "RSS_LICENSE_KEY");

            // register your user name, key, barcode type Codabar license
            BarcodeConfig.MWB_registerCode(
                    BarcodeConfig.MWB_CODE_MASK_CODABAR,
                    "licensee@company.example",
                   "CODABAR_LICENSE_KEY");

            // register your user name, key, barcode type Dotcode license
            BarcodeConfig.MWB_registerCode(
                    BarcodeConfig.MWB_CODE_MASK_DOTCODE,
                    "licensee@company.example",
                    "key");

            // register your user name, key, barcode type MSI license
            BarcodeConfig.MWB_registerCode(
                    BarcodeConfig.MWB_CODE_MASK_MSI,
                    "licensee@company.example",
                    "MSI_LICENSE_KEY");

            // activate the supported barcodes
            BarcodeConfig.MWB_setActiveCodes(
                    BarcodeConfig.MWB_CODE_MASK_25 | BarcodeConfig.MWB_CODE_MASK_39
                    | BarcodeConfig.MWB_CODE_MASK_93 | BarcodeConfig.MWB_CODE_MASK_128 | BarcodeConfig.MWB_CODE_MASK_AZTEC
                    | BarcodeConfig.MWB_CODE_MASK_DM | BarcodeConfig.MWB_CODE_MASK_EANUPC
                    | BarcodeConfig.MWB_CODE_MASK_PDF | BarcodeConfig.MWB_CODE_MASK_QR
                    | BarcodeConfig.MWB_CODE_MASK_CODABAR | BarcodeConfig.MWB_CODE_MASK_RSS);

            // Vertical direction pairs with the portrait rectangles below; changing one without
            // the other mismatches the scan area.
            BarcodeConfig.MWB_setDirection(BarcodeConfig.MWB_SCANDIRECTION_VERTICAL);

            // set the scanning rectangle based on scan direction
            BarcodeConfig.MWBsetScanningRect(BarcodeConfig.MWB_CODE_MASK_25, RECT_PORTRAIT_1D);//RECT_PORTRAIT_1D or RECT_LANDSCAPE_1D
            BarcodeConfig.MWBsetScanningRect(BarcodeConfig.MWB_CODE_MASK_39, RECT_PORTRAIT_1D);
            BarcodeConfig.MWBsetScanningRect(BarcodeConfig.MWB_CODE_MASK_93, RECT_PORTRAIT_1D);
            BarcodeConfig.MWBsetScanningRect(BarcodeConfig.MWB_CODE_MASK_128, RECT_PORTRAIT_1D);
            BarcodeConfig.MWBsetScanningRect(BarcodeConfig.MWB_CODE_MASK_AZTEC, RECT_PORTRAIT_2D);//RECT_FULL_2D or RECT_LANDSCAPE_2D
            BarcodeConfig.MWBsetScanningRect(BarcodeConfig.MWB_CODE_MASK_DM, RECT_PORTRAIT_2D);//RECT_FULL_2D or RECT_LANDSCAPE_2D
            BarcodeConfig.MWBsetScanningRect(BarcodeConfig.MWB_CODE_MASK_EANUPC, RECT_PORTRAIT_1D);//RECT_PORTRAIT_1D or RECT_LANDSCAPE_1D
            BarcodeConfig.MWBsetScanningRect(BarcodeConfig.MWB_CODE_MASK_PDF, RECT_PORTRAIT_1D); //RECT_PORTRAIT_1D or RECT_LANDSCAPE_1D
            BarcodeConfig.MWBsetScanningRect(BarcodeConfig.MWB_CODE_MASK_QR, RECT_PORTRAIT_2D);
            BarcodeConfig.MWBsetScanningRect(BarcodeConfig.MWB_CODE_MASK_RSS, RECT_PORTRAIT_1D);
            BarcodeConfig.MWBsetScanningRect(BarcodeConfig.MWB_CODE_MASK_CODABAR, RECT_PORTRAIT_1D);

            // Parsing is switched off, so the raw text is delivered even though parsers are
            // registered below.
            ScannerActivity.setParserMask(BarcodeConfig.MWP_PARSER_MASK_NONE);
            BarcodeConfig.MWP_registerParser(4,
                    "licensee@company.example",
                    "PARSER_4_LICENSE_KEY");

            BarcodeConfig.MWP_registerParser(2,
                    "licensee@company.example",
                    "PARSER_2_LICENSE_KEY");

            BarcodeConfig.MWP_registerParser(8,
                    "licensee@company.example",
                    "PARSER_8_LICENSE_KEY");

            BarcodeConfig.MWP_registerParser(16,
                    "licensee@company.example",
                    "PARSER_16_LICENSE_KEY");

            BarcodeConfig.MWP_registerParser(1,
                    "licensee@company.example",
                    "PARSER_1_LICENSE_KEY");

            BarcodeConfig.MWB_setLevel(2);

            // display the library version
            int version = BarcodeConfig.MWB_getLibVersion();
            int major = version >> 16;
            int minor = (version >> 8) & 0x00ff;
            int release = version & 0x0000ff;
            String strlibver = major.ToString() + "." + minor.ToString() + "." + release.ToString(); ;

            Console.WriteLine("Lib version: " + strlibver);
        }



        /// <summary>
        /// Rectangles are in percent of the preview: left, top, width, height, so 6,20,88,60 covers
        /// 6 to 94 across and 20 to 80 down.
        /// </summary>
        public static RectangleF RECT_LANDSCAPE_1D = new RectangleF(6, 20, 88, 60);

        public static RectangleF RECT_LANDSCAPE_2D = new RectangleF(20, 6, 60, 88);
        public static RectangleF RECT_PORTRAIT_1D = new RectangleF(20, 6, 60, 88);
        public static RectangleF RECT_PORTRAIT_2D = new RectangleF(20, 6, 60, 88);
        public static RectangleF RECT_FULL_1D = new RectangleF(6, 6, 88, 88);
        public static RectangleF RECT_FULL_2D = new RectangleF(20, 6, 60, 88);
        public static RectangleF RECT_DOTCODE = new RectangleF(30, 20, 40, 60);

    }
};
