using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace POS.Model
{
    /// <summary>
    /// Sale type enum
    /// </summary>
    public enum SaleType
    {
        /// <summary>
        /// Each member maps in ConvertReportingHTMLToPDF to one fixed HTML input name and one PDF
        /// output name. A member with no case there falls to the default branch.
        /// </summary>
        ITEM_WISE_ACCUMULATIVE_M_SALE,
        ORDER_WISE_ACCUMULATIVE_M_SALE,
        ITEM_WISE_ACCUMULATIVE_D_SALE,
        ORDER_WISE_ACCUMULATIVE_D_SALE,
        ITEM_WISE_ACCUMULATIVE_SHIFT_M_SALE,
        ORDER_WISE_ACCUMULATIVE_SHIFT_M_SALE,
        ITEM_WISE_ACCUMULATIVE_SHIFT_D_SALE,
        ORDER_WISE_ACCUMULATIVE_SHIFT_D_SALE,
        ITEM_WISE_ACCUMULATIVE_EMPLOYEE_M_SALE,
        ORDER_WISE_ACCUMULATIVE_EMPLOYEE_M_SALE,
        ITEM_WISE_ACCUMULATIVE_EMPLOYEE_D_SALE,
        ORDER_WISE_ACCUMULATIVE_EMPLOYEE_D_SALE,
        ITEM_WISE_ACCUMULATIVE_CUSTOMER_M_SALE,
        ORDER_WISE_ACCUMULATIVE_CUSTOMER_M_SALE,
        ITEM_WISE_ACCUMULATIVE_CUSTOMER_D_SALE,
        ORDER_WISE_ACCUMULATIVE_CUSTOMER_D_SALE,
        ITEM_WISE_ACCUMULATIVE_RETURNED_M_SALE,
        ORDER_WISE_ACCUMULATIVE_RETURNED_M_SALE,
        ITEM_WISE_ACCUMULATIVE_RETURNED_D_SALE,
        ORDER_WISE_ACCUMULATIVE_RETURNED_D_SALE,
        ITEM_WISE_ACCUMULATIVE_DISCOUNT_M_SALE,
        ORDER_WISE_ACCUMULATIVE_DISCOUNT_M_SALE,
        ITEM_WISE_ACCUMULATIVE_DISCOUNT_D_SALE,
        ORDER_WISE_ACCUMULATIVE_DISCOUNT_D_SALE,
        ITEM_WISE_ACCUMULATIVE_FREE_M_SALE,
        ORDER_WISE_ACCUMULATIVE_FREE_M_SALE,
        ITEM_WISE_ACCUMULATIVE_FREE_D_SALE,
        ORDER_WISE_ACCUMULATIVE_FREE_D_SALE,
        ITEM_WISE_ACCUMULATIVE_FBR_M_SALE,
        ORDER_WISE_ACCUMULATIVE_FBR_M_SALE,
        ITEM_WISE_ACCUMULATIVE_PRA_M_SALE,
        ORDER_WISE_ACCUMULATIVE_PRA_M_SALE,
        ITEM_WISE_ACCUMULATIVE_FBR_D_SALE,
        ORDER_WISE_ACCUMULATIVE_FBR_D_SALE,
        ITEM_WISE_ACCUMULATIVE_PRA_D_SALE,
        ORDER_WISE_ACCUMULATIVE_PRA_D_SALE,
        /// <summary>
        /// The three period reports have no case in ConvertReportingHTMLToPDF. For them the input
        /// path stays the bare folder, and the PDF file name is empty.
        /// </summary>
        X_ONE_BY_PERIOD_REPORT,
        Z_ONE_BY_PERIOD_REPORT,
        Z_TWO_BY_PERIOD_REPORT
    }

    /// <summary>
    /// P/Invoke bindings to the wkhtmltopdf and wkhtmltoimage C API, exported from
    /// Winner_POSSetup.dll with the Cdecl calling convention. The DLL is resolved at the first
    /// call, and DllNotFoundException is thrown there if it cannot be found.
    /// </summary>
    public class WinnerPrintLiberry
    {
        /// <summary>
        /// New allocation size callback
        /// </summary>
        /// <param name="value">byte array</param>
        /// <param name="desired">desired</param>
        /// <param name="obj">object</param>
        /// <returns>new allocation size</returns>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int NewDesiredSizeAllocationCallback(IntPtr value, int desired, IntPtr obj);

        /// <summary>
        /// Progress changed callback
        /// </summary>
        /// <param name="converter">converter object</param>
        /// <param name="phase">phase</param>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void ProgressChangedCallback(IntPtr converter, int phase);

        /// <summary>
        /// Phase changed callback
        /// </summary>
        /// <param name="converter">converter object</param>
        /// <param name="phase">phase</param>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void PhaseChangedCallback(IntPtr converter, int phase);

        /// <summary>
        /// Error callback
        /// </summary>
        /// <param name="converter">converter object</param>
        /// <param name="error">error message</param>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void ErrorCallback(IntPtr converter, string error);

        /// <summary>
        /// Warning callback
        /// </summary>
        /// <param name="converter">converter object</param>
        /// <param name="warning">warning message</param>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void WarningCallback(IntPtr converter, string warning);

        /// <summary>
        /// Finished callback
        /// </summary>
        /// <param name="converter">converter object</param>
        /// <param name="success">success flag</param>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void FinishedCallback(IntPtr converter, int success);

        /// <summary>
        /// Initializes the wkhtmltopdf.
        /// This must be called before any conversion tasks are started.
        /// </summary>
        /// <param name="useGraphics">A boolean value that shows whether graphic output should be used or not.</param>
        /// <returns>
        /// True if successful, false otherwise.
        /// </returns>
        /// <remarks><para>If graphic output is used, gui may fail if e.g. connected via ssh. </para>
        /// <para>
        /// It also makes it impossible to run more than one synchronous converter per process
        /// (except if they run in different threads).
        /// </para></remarks>
        [DllImport("Winner_POSSetup.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int wkhtmltopdf_init(int useGraphics);

        /// <summary>
        /// Restores Winner_POSSetup to its initial state.
        /// </summary>
        /// <returns>True if successful, false otherwise.</returns>
        [DllImport("Winner_POSSetup.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int wkhtmltopdf_deinit();

        /// <summary>
        /// Creates a synchronous object used to convert image data.
        /// </summary>
        /// <param name="jpg">jpg boolean value</param>
        /// <param name="bpp">bpp value</param>
        /// <param name="quality">quality value</param>
        /// <param name="smart">smart boolean value</param>
        /// <param name="progressive">progress boolean value</param>
        /// <param name="baseline">baseline boolean value</param>
        /// <param name="arith">arith boolean value</param>
        /// <param name="dpi">dpi value</param>
        /// <returns>
        /// Returns a pointer that represents the converter if successful or null otherwise.
        /// </returns>
        [DllImport("Winner_POSSetup.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr wkhtmltoimage_create_converter(int jpg, int bpp, int quality, int smart, int progressive, int baseline, int arith, int dpi);

        /// <summary>
        /// Destroys an image converter freeing its memory.
        /// </summary>
        /// <param name="converter">Image converter to be destroyed.</param>
        [DllImport("Winner_POSSetup.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkhtmltoimage_destroy_converter(IntPtr converter);

        /// <summary>
        /// Gets the image data of the converted object.
        /// </summary>
        /// <param name="converter">Image converter object.</param>
        /// <param name="data">Object containing the image data.</param>
        /// <returns>
        /// The length of the image data or -1 if the conversion failed.
        /// </returns>
        [DllImport("Winner_POSSetup.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int wkhtmltoimage_get_output(IntPtr converter, ref IntPtr data);

        /// <summary>
        /// Converts the HTML document to PDF.
        /// </summary>
        /// <param name="reportSaleDate">Sale Date</param>
        /// <param name="reportSaleType">Sale Type</param>
        /// <param name="myResult">Result of conversion</param>
        /// <returns>PDF report</returns>
        public static string ConvertReportingHTMLToPDF(DateTime reportSaleDate, SaleType reportSaleType,out string myResult)
        {
            // myResult stays empty unless a managed exception is caught. The value that
            // wkhtmltopdf_convert returns is not read, so an empty result does not show that a PDF
            // was written.
            myResult = "";

            try
            {
                // Creatin Directory
                string pdffilepath = new Model.CommonUE().R_RFilesPath + @"\" + reportSaleDate.ToString("dd-MM-yyyy") + @"\";
                // CreateDirectory creates any missing parent folders and does nothing if the
                // folder already exists. There is one folder per sale date under R_RFilesPath,
                // named in dd-MM-yyyy form.
                System.IO.Directory.CreateDirectory(pdffilepath);
                // The HTML input is read from the same date folder the PDF is written to. It must
                // already exist there before this call.
                string htmlfilePath = new Model.CommonUE().R_RFilesPath + @"\" + reportSaleDate.ToString("dd-MM-yyyy") + @"\";
                string _PDFFileName = "";

                // The HTML names put the report group before M or D, as in
                // HTML_SHIFT_M_ITEM_WISE.html, while the PDF names put M or D first, as in
                // PDF_M_SHIFT_ITEM_WISE.pdf. Anything that reads or writes these files must use
                // the exact strings below.
                switch (reportSaleType)
                {
                    case SaleType.ITEM_WISE_ACCUMULATIVE_M_SALE:
                        htmlfilePath += "HTML_M_ITEM_WISE.html";
                        _PDFFileName = "PDF_M_ITEM_WISE.pdf";
                        break;

                    case SaleType.ITEM_WISE_ACCUMULATIVE_D_SALE:
                        htmlfilePath += "HTML_D_ITEM_WISE.html";
                        _PDFFileName = "PDF_D_ITEM_WISE.pdf";
                        break;

                    case SaleType.ORDER_WISE_ACCUMULATIVE_M_SALE:
                        htmlfilePath += "HTML_M_ORDER_WISE.html";
                        _PDFFileName = "PDF_M_ORDER_WISE.pdf";
                        break;

                    case SaleType.ORDER_WISE_ACCUMULATIVE_D_SALE:
                        htmlfilePath += "HTML_D_ORDER_WISE.html";
                        _PDFFileName = "PDF_D_ORDER_WISE.pdf";
                        break;

                    case SaleType.ITEM_WISE_ACCUMULATIVE_SHIFT_M_SALE:
                        htmlfilePath += "HTML_SHIFT_M_ITEM_WISE.html";
                        _PDFFileName = "PDF_M_SHIFT_ITEM_WISE.pdf";
                        break;

                    case SaleType.ITEM_WISE_ACCUMULATIVE_SHIFT_D_SALE:
                        htmlfilePath += "HTML_SHIFT_D_ITEM_WISE.html";
                        _PDFFileName = "PDF_D_SHIFT_ITEM_WISE.pdf";
                        break;

                    case SaleType.ORDER_WISE_ACCUMULATIVE_SHIFT_M_SALE:
                        htmlfilePath += "HTML_SHIFT_M_ORDER_WISE.html";
                        _PDFFileName = "PDF_M_SHIFT_ORDER_WISE.pdf";
                        break;

                    case SaleType.ORDER_WISE_ACCUMULATIVE_SHIFT_D_SALE:
                        htmlfilePath += "HTML_SHIFT_D_ORDER_WISE.html";
                        _PDFFileName = "PDF_D_SHIFT_ORDER_WISE.pdf";
                        break;

                    case SaleType.ITEM_WISE_ACCUMULATIVE_EMPLOYEE_M_SALE:
                        htmlfilePath += "HTML_EMPLOYEE_M_ITEM_WISE.html";
                        _PDFFileName = "PDF_M_EMPLOYEE_ITEM_WISE.pdf";
                        break;

                    case SaleType.ITEM_WISE_ACCUMULATIVE_EMPLOYEE_D_SALE:
                        htmlfilePath += "HTML_EMPLOYEE_D_ITEM_WISE.html";
                        _PDFFileName = "PDF_D_EMPLOYEE_ITEM_WISE.pdf";
                        break;

                    case SaleType.ORDER_WISE_ACCUMULATIVE_EMPLOYEE_M_SALE:
                        htmlfilePath += "HTML_EMPLOYEE_M_ORDER_WISE.html";
                        _PDFFileName = "PDF_M_EMPLOYEE_ORDER_WISE.pdf";
                        break;

                    case SaleType.ORDER_WISE_ACCUMULATIVE_EMPLOYEE_D_SALE:
                        htmlfilePath += "HTML_EMPLOYEE_D_ORDER_WISE.html";
                        _PDFFileName = "PDF_D_EMPLOYEE_ORDER_WISE.pdf";
                        break;

                    case SaleType.ITEM_WISE_ACCUMULATIVE_CUSTOMER_M_SALE:
                        htmlfilePath += "HTML_CUSTOMER_M_ITEM_WISE.html";
                        _PDFFileName = "PDF_M_CUSTOMER_ITEM_WISE.pdf";
                        break;

                    case SaleType.ITEM_WISE_ACCUMULATIVE_CUSTOMER_D_SALE:
                        htmlfilePath += "HTML_CUSTOMER_D_ITEM_WISE.html";
                        _PDFFileName = "PDF_D_CUSTOMER_ITEM_WISE.pdf";
                        break;

                    case SaleType.ORDER_WISE_ACCUMULATIVE_CUSTOMER_M_SALE:
                        htmlfilePath += "HTML_CUSTOMER_M_ORDER_WISE.html";
                        // This is the exact file name written for this report, so anything that
                        // opens it must use the same spelling.
                        _PDFFileName = "PDF_M_CUTOMER_ORDER_WISE.pdf";
                        break;

                    case SaleType.ORDER_WISE_ACCUMULATIVE_CUSTOMER_D_SALE:
                        htmlfilePath += "HTML_CUSTOMER_D_ORDER_WISE.html";
                        _PDFFileName = "PDF_D_CUSTOMER_ORDER_WISE.pdf";
                        break;

                    case SaleType.ITEM_WISE_ACCUMULATIVE_RETURNED_M_SALE:
                        htmlfilePath += "HTML_RETURNED_M_ITEM_WISE.html";
                        _PDFFileName = "PDF_M_RETURNED_ITEM_WISE.pdf";
                        break;

                    case SaleType.ITEM_WISE_ACCUMULATIVE_RETURNED_D_SALE:
                        htmlfilePath += "HTML_RETURNED_D_ITEM_WISE.html";
                        _PDFFileName = "PDF_D_RETURNED_ITEM_WISE.pdf";
                        break;

                    case SaleType.ORDER_WISE_ACCUMULATIVE_RETURNED_M_SALE:
                        htmlfilePath += "HTML_RETURNED_M_ORDER_WISE.html";
                        _PDFFileName = "PDF_M_RETURNED_ORDER_WISE.pdf";
                        break;

                    case SaleType.ORDER_WISE_ACCUMULATIVE_RETURNED_D_SALE:
                        htmlfilePath += "HTML_RETURNED_D_ORDER_WISE.html";
                        _PDFFileName = "PDF_D_RETURNED_ORDER_WISE.pdf";
                        break;

                    case SaleType.ITEM_WISE_ACCUMULATIVE_DISCOUNT_M_SALE:
                        htmlfilePath += "HTML_DISCOUNTED_M_ITEM_WISE.html";
                        _PDFFileName = "PDF_M_DISCOUNTED_ITEM_WISE.pdf";
                        break;

                    case SaleType.ITEM_WISE_ACCUMULATIVE_DISCOUNT_D_SALE:
                        htmlfilePath += "HTML_DISCOUNTED_D_ITEM_WISE.html";
                        _PDFFileName = "PDF_D_DISCOUNTED_ITEM_WISE.pdf";
                        break;

                    case SaleType.ORDER_WISE_ACCUMULATIVE_DISCOUNT_M_SALE:
                        htmlfilePath += "HTML_DISCOUNTED_M_ORDER_WISE.html";
                        _PDFFileName = "PDF_M_DISCOUNTED_ORDER_WISE.pdf";
                        break;

                    case SaleType.ORDER_WISE_ACCUMULATIVE_DISCOUNT_D_SALE:
                        htmlfilePath += "HTML_DISCOUNTED_D_ORDER_WISE.html";
                        _PDFFileName = "PDF_D_DISCOUNTED_ORDER_WISE.pdf";
                        break;

                    case SaleType.ITEM_WISE_ACCUMULATIVE_FREE_M_SALE:
                        htmlfilePath += "HTML_FREE_M_ITEM_WISE.html";
                        _PDFFileName = "PDF_M_FREE_ITEM_WISE.pdf";
                        break;

                    case SaleType.ITEM_WISE_ACCUMULATIVE_FREE_D_SALE:
                        htmlfilePath += "HTML_FREE_D_ITEM_WISE.html";
                        _PDFFileName = "PDF_D_FREE_ITEM_WISE.pdf";
                        break;

                    case SaleType.ORDER_WISE_ACCUMULATIVE_FREE_M_SALE:
                        htmlfilePath += "HTML_FREE_M_ORDER_WISE.html";
                        _PDFFileName = "PDF_M_FREE_ORDER_WISE.pdf";
                        break;

                    case SaleType.ORDER_WISE_ACCUMULATIVE_FREE_D_SALE:
                        htmlfilePath += "HTML_FREE_D_ORDER_WISE.html";
                        _PDFFileName = "PDF_D_FREE_ORDER_WISE.pdf";
                        break;

                    case SaleType.ITEM_WISE_ACCUMULATIVE_FBR_M_SALE:
                        htmlfilePath += "HTML_FBR_M_ITEM_WISE.html";
                        _PDFFileName = "PDF_M_FBR_ITEM_WISE.pdf";
                        break;

                    case SaleType.ITEM_WISE_ACCUMULATIVE_FBR_D_SALE:
                        htmlfilePath += "HTML_FBR_D_ITEM_WISE.html";
                        _PDFFileName = "PDF_D_FBR_ITEM_WISE.pdf";
                        break;

                    case SaleType.ORDER_WISE_ACCUMULATIVE_FBR_M_SALE:
                        htmlfilePath += "HTML_FBR_M_ORDER_WISE.html";
                        _PDFFileName = "PDF_M_FBR_ORDER_WISE.pdf";
                        break;

                    case SaleType.ORDER_WISE_ACCUMULATIVE_FBR_D_SALE:
                        htmlfilePath += "HTML_FBR_D_ORDER_WISE.html";
                        _PDFFileName = "PDF_D_FBR_ORDER_WISE.pdf";
                        break;

                    case SaleType.ITEM_WISE_ACCUMULATIVE_PRA_M_SALE:
                        htmlfilePath += "HTML_PRA_M_ITEM_WISE.html";
                        _PDFFileName = "PDF_M_PRA_ITEM_WISE.pdf";
                        break;

                    case SaleType.ITEM_WISE_ACCUMULATIVE_PRA_D_SALE:
                        htmlfilePath += "HTML_PRA_D_ITEM_WISE.html";
                        _PDFFileName = "PDF_D_PRA_ITEM_WISE.pdf";
                        break;

                    case SaleType.ORDER_WISE_ACCUMULATIVE_PRA_M_SALE:
                        htmlfilePath += "HTML_PRA_M_ORDER_WISE.html";
                        _PDFFileName = "PDF_M_PRA_ORDER_WISE.pdf";
                        break;

                    case SaleType.ORDER_WISE_ACCUMULATIVE_PRA_D_SALE:
                        htmlfilePath += "HTML_PRA_D_ORDER_WISE.html";
                        _PDFFileName = "PDF_D_PRA_ORDER_WISE.pdf";
                        break;

                    // Reached by X_ONE, Z_ONE, Z_TWO and any member added later without a case.
                    // The input path is then the folder itself, and the output path ends in
                    // separators with no file name.
                    default:
                        htmlfilePath += "";
                        _PDFFileName = "";
                        break;
                }

                // pdffilepath already ends with a separator, so this gives two in a row. For
                // example, with R_RFilesPath C:\R and the item-wise D report, the path becomes
                // C:\R\<dd-MM-yyyy>\\PDF_D_ITEM_WISE.pdf.
                pdffilepath += @"\" + _PDFFileName;

                // This lists the same date folder again. Only a file whose name equals this
                // report's PDF name is removed, so other reports' PDFs and the HTML input remain.
                var files = Directory.GetFiles(new Model.CommonUE().R_RFilesPath + @"\" + reportSaleDate.ToString("dd-MM-yyyy") + @"\", "*.*");
                foreach (var file in files)
                {
                    FileInfo fi = new FileInfo(file);
                    if (fi.Extension == ".pdf" || fi.Extension == ".png" || fi.Extension == ".html" || fi.Extension == ".jpg")
                    {
                        // The earlier PDF of this report is deleted before converting, so a PDF
                        // left from a previous run cannot be taken for this run's output. A file
                        // locked by another program throws here, and the message ends up in
                        // myResult.
                        if (fi.Name.Equals(_PDFFileName))
                        {
                            // Remove the previously generated PDF of this report
                            fi.Delete();
                        }
                    }

                }

                // An argument of 0 means no graphics output. Init and deinit wrap each call, so no
                // library state carries from one report to the next. The return value is not
                // checked.
                wkhtmltopdf_init(0);
                // The global settings object is passed in with nothing set on it, so page size,
                // margins and the like are the library's defaults.
                IntPtr converter = wkhtmltopdf_create_converter(wkhtmltopdf_create_global_settings());

                IntPtr objectSettings = wkhtmltopdf_create_object_settings();
                // The "page" setting names the input location, here the local HTML file path. The
                // @ before htmlfilePath is C#'s verbatim identifier prefix and names the same
                // variable.
                wkhtmltopdf_set_object_setting(objectSettings, @"page", @htmlfilePath);
                // The data argument is null because the page setting already supplies the input,
                // so no inline HTML is passed.
                wkhtmltopdf_add_object(converter, objectSettings, null);
                // The path is marshalled as ANSI, as the DllImport's CharSet.Ansi specifies. With
                // BestFitMapping off, characters outside the system code page become '?', and the
                // PDF is then written under a different name.
                wkhtmltopdf_set_output(converter, pdffilepath);
                // This is synchronous and blocks the calling thread until the conversion ends.
                // Called from the UI thread, the window stops responding for that time.
                wkhtmltopdf_convert(converter);

                // The converter is destroyed before deinit, in reverse order of creation.
                wkhtmltopdf_destroy_converter(converter);
                wkhtmltopdf_deinit();

            }
            catch (Exception ex)
            {
                // ex.Message is the caller's only error signal. A WPF process has no console by
                // default, so the Console.WriteLine output is usually not seen.
                myResult = ex.Message;
                Console.WriteLine(@"File reading unauthorized in system. " + ex.Message);
            }
            // Returns the same string as the out parameter. Both are empty when no exception was
            // caught.
            return myResult;
        }


        /// <summary>
        /// Create a global settings object.
        /// Used to customize the behavior of the conversion process.
        /// </summary>
        /// <returns>
        /// Returns a pointer that represents the global settings if successful or
        /// null otherwise.
        /// </returns>
        [DllImport("Winner_POSSetup.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr wkhtmltopdf_create_global_settings();

        /// <summary>
        /// Set a global setting.
        /// </summary>
        /// <param name="settings">The global settings object</param>
        /// <param name="name">Name of the setting to be set</param>
        /// <param name="value">Value of the setting to be set</param>
        /// <returns>Returns 1 if the setting was found and 0 if not.</returns>
        [DllImport("Winner_POSSetup.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false)]
        public static extern int wkhtmltopdf_set_global_setting(IntPtr settings, string name, string value);

        /// <summary>
        /// Create a object settings object.
        /// Used to customize the behavior of the conversion process for a specific
        /// object.
        /// </summary>
        /// <returns>
        /// Returns a pointer that represents the object settings if successful or
        /// null otherwise.
        /// </returns>
        [DllImport("Winner_POSSetup.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr wkhtmltopdf_create_object_settings();

        /// <summary>
        /// Set a object setting.
        /// </summary>
        /// <param name="settings">The object settings object</param>
        /// <param name="name">Name of the setting to be set</param>
        /// <param name="value">Value of the setting to be set</param>
        /// <returns>Returns 1 if the setting was found and 0 if not.</returns>
        [DllImport("Winner_POSSetup.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false)]
        public static extern int wkhtmltopdf_set_object_setting(IntPtr settings, string name, string value);

        /// <summary>
        /// Create a asynchronous converter.
        /// </summary>
        /// <param name="settings">The global settings to use for this conversion.</param>
        /// <returns>
        /// Returns a pointer that represents the converter if successful or
        /// null otherwise.
        /// </returns>
        [DllImport("Winner_POSSetup.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr wkhtmltopdf_create_converter(IntPtr settings);

        /// <summary>
        /// Uninitialized the converter freeing up memory.
        /// </summary>
        /// <param name="converter">Converter object</param>
        [DllImport("Winner_POSSetup.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkhtmltopdf_destroy_converter(IntPtr converter);

        /// <summary>
        /// Add an object to the list of objects converted by this converter.
        /// </summary>
        /// <param name="converter">Converter object</param>
        /// <param name="settings">Object settings for the object</param>
        /// <param name="data">If the page setting in settings is false then this data will be
        /// converted otherwise it will be ignored.</param>
        [DllImport("Winner_POSSetup.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, ExactSpelling = false)]
        public static extern void wkhtmltopdf_add_object(IntPtr converter, IntPtr settings, string data);

        /// <summary>
        /// Sets the output path of the PDF document.
        /// </summary>
        /// <param name="converter">Converter object</param>
        /// <param name="path">
        /// Filename of the created PDF document (will be ignored when
        /// using wkhtmltopdf_convert_2)
        /// </param>
        [DllImport("Winner_POSSetup.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false)]
        public static extern void wkhtmltopdf_set_output(IntPtr converter, string path);

        /// <summary>
        /// Convert the added objects into a single PDF document.
        /// </summary>
        /// <param name="converter">Converter object</param>
        /// <returns>true if successful.</returns>
        [DllImport("Winner_POSSetup.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int wkhtmltopdf_convert(IntPtr converter);

        /// <summary>
        /// Error code/description callback
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void ErrorCallbackPdf(IntPtr converter, string error);

        /// <summary>
        /// Warning code/description callback
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void WarningCallbackPdf(IntPtr converter, string warning);

        /// <summary>
        /// Gets the HTTP error code from a converter.
        /// Normally HTTP requests that fail e.g. by getting 404 errors will
        /// still allow for printing but this function can be used to see if
        /// there was any HTTP errors.
        /// </summary>
        /// <param name="converter">Converter object</param>
        /// <returns>the HTTP error code</returns>
        [DllImport("Winner_POSSetup.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int wkhtmltopdf_http_error_code(IntPtr converter);

        /// <summary>
        /// Finished callback
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void FinishedCallbackPdf(IntPtr converter, int success);

        /// <summary>
        /// Get phase count
        /// </summary>
        /// <param name="converter">Converter object</param>
        /// <returns>The number of phases</returns>
        [DllImport("Winner_POSSetup.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int wkhtmltopdf_phase_count(IntPtr converter);

        /// <summary>
        /// Get current phase number
        /// </summary>
        /// <param name="converter">Converter object</param>
        /// <returns>The current phase</returns>
        [DllImport("Winner_POSSetup.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int wkhtmltopdf_current_phase(IntPtr converter);

        /// <summary>
        /// Creates a converter object which will convert several images side by
        /// side using wkhtmltoimage
        /// </summary>
        /// <param name="settings">global settings to use for this conversion</param>
        /// <param name="inputs">the amount of inputs to be used</param>
        /// <returns>filename of the created image (will be ignored when
        /// using wkhtmltopdf_convert_2)</returns>
        [DllImport("Winner_POSSetup.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr wkhtmltoimage_create_mixed_converter(IntPtr settings, int inputs);

        /// <summary>
        /// Add input from an url to a mixed converter
        /// </summary>
        /// <param name="converter">converter object</param>
        /// <param name="input">url to read from</param>
        /// <param name="format">format to read from (null for any format)</param>
        [DllImport("Winner_POSSetup.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, BestFitMapping = false, ExactSpelling = false)]
        public static extern void wkhtmltoimage_add_url(IntPtr converter, string input, string format);

        /// <summary>
        /// Add input from memory to a mixed converter
        /// </summary>
        /// <param name="converter">converter object</param>
        /// <param name="input">buffer of input</param>
        /// <param name="len">the length of the input</param>
        /// <param name="format">format to read from (null for any format)</param>
        [DllImport("Winner_POSSetup.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, BestFitMapping = false, ExactSpelling = false)]
        public static extern void wkhtmltoimage_add_blob(IntPtr converter, string input, byte[] len, string format);

        /// <summary>
        /// Set an integer setting of a converter object
        /// </summary>
        /// <param name="converter">converter object</param>
        /// <param name="name">name of the setting</param>
        /// <param name="value">value of the setting</param>
        [DllImport("Winner_POSSetup.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, BestFitMapping = false, ExactSpelling = false)]
        public static extern void wkhtmltoimage_set_file_int_setting(IntPtr converter, string name, int value);

        /// <summary>
        /// Set a string setting of a converter object
        /// </summary>
        /// <param name="converter">converter object</param>
        /// <param name="name">name of the setting</param>
        /// <param name="value">value of the setting</param>
        [DllImport("Winner_POSSetup.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, BestFitMapping = false)]
        public static extern void wkhtmltoimage_set_file_str_setting(IntPtr converter, string name, string value);

        /// <summary>
        /// Set the base url of the document being loaded
        /// </summary>
        /// <param name="converter">converter object</param>
        /// <param name="base_url">the base url
        /// Note the url need not actually exists, it is only used
        /// when resolving relative urls.</param>
        [DllImport("Winner_POSSetup.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, BestFitMapping = false)]
        public static extern void wkhtmltoimage_set_base_url(IntPtr converter, string base_url);

        /// <summary>
        /// Set to transform the image input
        /// </summary>
        /// <param name="converter">converter object</param>
        /// <param name="width">new width of the image</param>
        /// <param name="height">new height of the image</param>
        /// <param name="shrink_only">1 don't shring the image</param>
        [DllImport("Winner_POSSetup.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, BestFitMapping = false)]
        public static extern void wkhtmltoimage_set_transformation(IntPtr converter, int width, int height, int shrink_only);

        /// <summary>
        /// Initializes the wkhtmltoimage
        /// </summary>
        /// <param name="use_graphics">use X11 or not</param>
        /// <returns>initialization result</returns>
        [DllImport("Winner_POSSetup.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, BestFitMapping = false)]
        public static extern int wkhtmltoimage_init(int use_graphics);

        /// <summary>
        /// Deinitializes the wkhtmltoimage
        /// </summary>
        [DllImport("Winner_POSSetup.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, BestFitMapping = false)]
        public static extern void wkhtmltoimage_deinit();

        /// <summary>
        /// New allocation size callback
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int wkhtmltoimage_newDesiredSizeAllocationCallback(IntPtr value, int desired, IntPtr obj);

        /// <summary>
        /// Progress changed callback
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void ProgressChangedimageCallback(IntPtr converter, int phase);

        /// <summary>
        /// Phase changed callback
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void PhaseChangedimageCallback(IntPtr converter, int phase);

        /// <summary>
        /// Error callback
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void ErrorimageCallback(IntPtr converter, string error);

        /// <summary>
        /// Warning callback
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void WarningimageCallback(IntPtr converter, string error);

        /// <summary>
        /// Finished callback
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void FinishedimageCallback(IntPtr converter, int success);

        /// <summary>
        /// Writes converted data to wkhtmltoimage
        /// </summary>
        /// <param name="converter">converter object</param>
        /// <param name="output">filename of the created image (will be ignored when
        /// using wkhtmltopdf_convert_2)</param>
        [DllImport("Winner_POSSetup.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, BestFitMapping = false)]
        public static extern void wkhtmltoimage_set_output(IntPtr converter, string output);

        /// <summary>
        /// Get the output data. Note that this pointer is only
        /// valid until the next call to "wkhtmltoimage_convert"
        /// </summary>
        /// <param name="converter">converter object</param>
        /// <param name="data">created image data</param>
        /// <returns>length of the created data</returns>
        [DllImport("Winner_POSSetup.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, BestFitMapping = false)]
        public static extern int wkhtmltoimage_get_imageOutput(IntPtr converter, ref IntPtr data);

        /// <summary>
        /// Performs the actual conversion of the added object.
        /// </summary>
        /// <param name="converter">converter object</param>
        /// <returns>the output of <see cref="wkhtmltoimage_get_output"/></returns>
        [DllImport("Winner_POSSetup.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, BestFitMapping = false)]
        public static extern int wkhtmltoimage_convert(IntPtr converter);

        /// <summary>
        /// Performs the actual conversion of the added object.
        /// </summary>
        /// <param name="converter">converter object</param>
        /// <returns>nonzero if succesful, otherwise zero. </returns>
        [DllImport("Winner_POSSetup.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, BestFitMapping = false)]
        public static extern int WkHtmlImages(IntPtr converter);

        /// <summary>
        /// Opens and processes the given file as a list of arguments for another conversion.
        /// </summary>
        /// <param name="converter">converter object to be used.</param>
        /// <param name="argsfile">file to be processed.</param>
        /// <returns>conversion result</returns>
        [DllImport("Winner_POSSetup.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, BestFitMapping = false)]
        public static extern int wkhtmltoimage_convert_as_file(IntPtr converter, string argsfile);

    }
}
