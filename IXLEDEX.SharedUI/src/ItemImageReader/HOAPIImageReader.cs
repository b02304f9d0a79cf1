/*
 * Fetches an item's picture from a remote HTTP service. GetItemImage first turns the naming
 * convention in imgCon and the item's fields into a single image name through
 * GetImageNameBasedOnConvention. Only when that name is non-empty does it ask GetImageFromAPI for
 * the image. GetImageFromAPI reads the base URL and key from the APIConfigSettings application
 * setting, requests the name with a .jpg suffix and decodes the reply into an Image. If there is
 * no name, the URL is bad, the status is not a success or an exception occurs, the result is null,
 * sometimes after a message box or a log entry.
 */
using VeldeBex;
using IXLEDEX.SharedBusiness.Business;
using NPOS.Types.ItemImageReader;
using System;
using System.Net;
using System.Net.Http;
using System.IO;
using System.Drawing;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using VeldeBex.Windows.Forms;

namespace IXLEDEX.SharedUI.ItemImageReader
{
    /// <summary>
    /// Has no fields, so each call reads the settings again and opens its own HttpClient.
    /// </summary>
    public class HOAPIImageReader : IItemImageReader
    {
        /// <summary>
        /// Returns the decoded image or null. Only the resolved name decides whether a request is
        /// made: imgCon "ARTICLE" with articlecode "A100" requests A100.jpg, while "N" or an empty
        /// field gives an empty name and no network call.
        /// </summary>
        public Image GetItemImage(string imgCon, string barCode, string articlecode, string cat1, string cat2, string cat3, string cat4, string cat5, string cat6, string desc1, string desc2, string desc3, string desc4, string desc5, string desc6, string ItemId)
        {
            Image imgItemImage = null;
            string imageName = "";
            bool flag = GetImageNameBasedOnConvention(imgCon, out imageName, barCode, articlecode, cat1, cat2, cat3, cat4, cat5, cat6, desc1, desc2, desc3, desc4, desc5, desc6, ItemId);
            bool itemImage = true;
            int imgLength = 80;
            int imgWidth = 80;
            // IsNullOrEmpty also catches the null name that the BARCODE convention produces when
            // barCode is null.
            if (!string.IsNullOrEmpty(imageName))
            {
                imgItemImage = GetImageFromAPI(imageName);
            }
            return imgItemImage;
        }

        /// <summary>
        /// Picks the item field named by imgCon and hands it back through fileName. Codes are
        /// compared exactly and case-sensitively, so "cat1" or an unknown or null code matches no
        /// branch, leaving fileName empty and returning false. The result is true when a name was
        /// chosen and also for "N" or empty, where the name stays empty.
        /// </summary>
        private bool GetImageNameBasedOnConvention(string imgCon, out string fileName, string barCode, string articlecode, string cat1, string cat2, string cat3, string cat4, string cat5, string cat6, string desc1, string desc2, string desc3, string desc4, string desc5, string desc6, string ItemId)
        {
            string returnString = null;
            string message = "";
            fileName = "";

            bool Return = false;
            // "N" or an empty code means no image is wanted; it is logged but still returns true.
            if (imgCon == "N" || imgCon == "")
            {
                message = "No image convention is given.";
                VeldeBex.Logger.LogToFile(message);
                fileName = "";
                Return = true;
            }
            else if (imgCon == "BARCODE")
            {

                // Only "" counts as missing here: an empty barcode falls back to ItemId, while any
                // other value, null included, is used as the name.
                if (barCode == "")
                {
                    message = "";
                    fileName = "BARCODE";
                    Return = true;
                }
                else
                {
                    message = "";
                    fileName = "BARCODEYes";
                    Return = true;
                }
                // Replaces the marker strings set above with real values. For example, barCode ""
                // with ItemId "42" gives 42, and barCode "890123" gives 890123.
                fileName = (fileName == "BARCODE") ? ItemId : ((fileName == "BARCODEYes") ? barCode : fileName);

            }
            else if (imgCon == "ARTICLE")
            {
                // This branch and each CAT and DES branch below follow one rule: a null or empty
                // field is logged with a prompt to select it and yields an empty name and false;
                // otherwise the field's own value becomes the name.
                if (articlecode == null || articlecode == "")
                {
                    message = "Article not selected. Please select Article.";
                    VeldeBex.Logger.LogToFile(message);
                    fileName = "";
                    Return = false;
                }
                else
                {
                    message = "";
                    fileName = articlecode;
                    Return = true;
                }
            }
            else if (imgCon == "CAT1")
            {
                if (cat1 == null || cat1 == "")
                {
                    message = "Category1 not selected. Please select Category1.";
                    VeldeBex.Logger.LogToFile(message);
                    fileName = "";
                    Return = false;
                }
                else
                {
                    message = "";
                    fileName = cat1;
                    Return = true;
                }
            }
            else if (imgCon == "CAT2")
            {
                if (cat2 == null || cat2 == "")
                {
                    message = "Category2 not selected. Please select Category2.";
                    VeldeBex.Logger.LogToFile(message);
                    fileName = "";
                    Return = false;
                }
                else
                {
                    message = "";
                    fileName = cat2;
                    Return = true;
                }
            }
            else if (imgCon == "CAT3")
            {
                if (cat3 == null || cat3 == "")
                {
                    message = "Category3 not selected. Please select Category3.";
                    VeldeBex.Logger.LogToFile(message);
                    fileName = "";
                    Return = false;
                }
                else
                {
                    message = "";
                    fileName = cat3;
                    Return = true;
                }
            }
            else if (imgCon == "CAT4")
            {
                if (cat4 == null || cat4 == "")
                {
                    message = "Category4 not selected. Please select Category4.";
                    VeldeBex.Logger.LogToFile(message);
                    fileName = "";
                    Return = false;
                }
                else
                {
                    message = "";
                    fileName = cat4;
                    Return = true;
                }
            }
            else if (imgCon == "CAT5")
            {
                if (cat5 == null || cat5 == "")
                {
                    message = "Category5 not selected. Please select Category5.";
                    VeldeBex.Logger.LogToFile(message);
                    fileName = "";
                    Return = false;
                }
                else
                {
                    message = "";
                    fileName = cat5;
                    Return = true;
                }
            }
            else if (imgCon == "CAT6")
            {
                if (cat6 == null || cat6 == "")
                {
                    message = "Category6 not selected. Please select Category6.";
                    VeldeBex.Logger.LogToFile(message);
                    fileName = "";
                    Return = false;
                }
                else
                {
                    message = "";
                    fileName = cat6;
                    Return = true;
                }
            }
            else if (imgCon == "DES1")
            {
                if (desc1 == null || desc1 == "")
                {
                    message = "Description1 not selected. Please select Description1.";
                    VeldeBex.Logger.LogToFile(message);
                    fileName = "";
                    Return = false;
                }
                else
                {
                    message = "";
                    fileName = desc1;
                    return true;
                }
            }
            else if (imgCon == "DES2")
            {
                if (desc2 == null || desc2 == "")
                {
                    message = "Description2 not selected. Please select Description2.";
                    VeldeBex.Logger.LogToFile(message);
                    fileName = "";
                    Return = false;
                }
                else
                {
                    message = "";
                    fileName = desc2;
                    return true;
                }
            }
            else if (imgCon == "DES3")
            {
                if (desc3 == null || desc3 == "")
                {
                    message = "Description3 not selected. Please select Description3.";
                    VeldeBex.Logger.LogToFile(message);
                    fileName = "";
                    Return = false;
                }
                else
                {
                    message = "";
                    fileName = desc3;
                    Return = true;
                }
            }
            else if (imgCon == "DES4")
            {
                if (desc4 == null || desc4 == "")
                {
                    message = "Description4 not selected. Please select Description4.";
                    VeldeBex.Logger.LogToFile(message);
                    fileName = "";
                    Return = false;
                }
                else
                {
                    message = "";
                    fileName = desc4;
                    Return = true;
                }
            }
            else if (imgCon == "DES5")
            {
                if (desc5 == null || desc5 == "")
                {
                    message = "Description5 not selected. Please select Description5.";
                    VeldeBex.Logger.LogToFile(message);
                    fileName = "";
                    Return = false;
                }
                else
                {
                    message = "";
                    fileName = desc5;
                    Return = true;
                }
            }
            else if (imgCon == "DES6")
            {
                if (desc6 == null || desc6 == "")
                {
                    message = "Description6 not selected. Please select Description6.";
                    VeldeBex.Logger.LogToFile(message);
                    fileName = "";
                    Return = false;
                }
                else
                {
                    message = "";
                    fileName = desc6;
                    Return = true;
                }
            }

            return Return;
        }

        /// <summary>
        /// Builds U/API/ItemImageReader/GetItemImageByName/N.jpg, where U is the configured URL and
        /// N is the name, and performs a GET that carries the key in an AuthKey header. For a URL
        /// setting of U and the name A100, it requests
        /// U/API/ItemImageReader/GetItemImageByName/A100.jpg.
        /// </summary>
        private Image GetImageFromAPI(string imageName)
        {
            bool flag = false;
            string baseUrl = "";
            string authKey = "";

            // If the setting is absent, the URL and key both stay empty. The base then becomes a
            // bare relative path that fails the absolute-URI check below, so no request is sent.
            bool apiSetting = VeldeBex.AppContext.HasSettings<APIConfigSettings>("APIConfigSettings");

            if (apiSetting)
                flag = true;

            if (flag)
            {
                // URL is the service root; the fixed API path is appended inside the try block.
                baseUrl = VeldeBex.AppContext.GetSetting<APIConfigSettings>("APIConfigSettings").URL;
                authKey = VeldeBex.AppContext.GetSetting<APIConfigSettings>("APIConfigSettings").APIKey;
            }

            Image image = null;

            // The suffix is added here, so callers pass the bare name.
            string jpgImageName = imageName + ".jpg";

            try
            {
                using (var client = new HttpClient())
                {
                    // Appended before validation, so the check below tests the whole endpoint
                    // prefix, not just the configured host.
                    baseUrl += "/API/ItemImageReader/GetItemImageByName/";

                    //Validate if URL is in proper format and is not spoofed or malformed
                    Uri uriResult;
                    // Only absolute http or https URIs pass. A relative path, a file URI or any
                    // other scheme leads to a message box and null.
                    bool validUri = Uri.TryCreate(baseUrl, UriKind.Absolute, out uriResult)
                            && (uriResult.Scheme == Uri.UriSchemeHttp
                                || uriResult.Scheme == Uri.UriSchemeHttps);
                    if (validUri == false)
                    {
                        WindowsHelper.ShowMessage("The base url [" + VeldeBex.AppContext.GetSetting<APIConfigSettings>("APIConfigSettings").URL + "] configured in the system is not valid. Item image can not be viewed.", System.Windows.Forms.MessageBoxIcon.Error);
                        return null;
                    }

                    // The image name is joined after validation, so it takes no part in the scheme
                    // check.
                    Uri baseAddress = new Uri(baseUrl + jpgImageName);

                    // The Accept list is cleared before JSON is requested. The key travels in a
                    // custom AuthKey header, not in an Authorization header.
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    client.DefaultRequestHeaders.Add("AuthKey", authKey);

                    //For issue of .Net http POST request returning "ExpectationFailed"
                    ServicePointManager.Expect100Continue = false;
                    // Logs the full request URL, which contains the image name but not the key.
                    Logger.LogToFile(string.Format("Item view parameters: URL={0}", baseUrl + jpgImageName));
                    // Waiting on Result wraps any failure in an AggregateException, which the
                    // catch block unwraps.
                    HttpResponseMessage response = client.GetAsync(baseAddress).Result;  // Blocking call!
                    // Only 2xx statuses reach the decoding step.
                    if (response.IsSuccessStatusCode)
                    {
                        // Parse the response body. Blocking!
                        Task<Stream> readStreamTask = response.Content.ReadAsStreamAsync();

                        // Image.FromStream throws ArgumentException when the bytes are not a valid
                        // image. That lands in the catch block and leaves image null.
                        image = Image.FromStream(readStreamTask.Result);
                    }
                    else if (response.StatusCode == HttpStatusCode.NotFound) //Handled this situation in case if image file does not exist
                    {
                        // For a 404, the message shows the HttpResponseMessage's text, which
                        // includes the status code and headers, and the method then returns null.
                        WindowsHelper.ShowMessage("Error  : " + response, System.Windows.Forms.MessageBoxIcon.Error);
                        return null;
                    }
                    else
                    {
                        // Any other non-success status returns null with no message or log entry.
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Takes the exception two levels down, because the blocking calls wrap the real
                // error. For example, an AggregateException holding an HttpRequestException that
                // holds a WebException shows the WebException. If either level is missing, the
                // outer exception itself is shown and logged.
                object errorDetail = ex.InnerException?.InnerException ?? ex;
                WindowsHelper.ShowMessage("An Error Occurred : " + errorDetail, System.Windows.Forms.MessageBoxIcon.Error);
                Logger.LogToFile("An Error Occurred : " + errorDetail);
            }

            // Still null unless decoding succeeded.
            return image;
        }
    }
}
