/*
 * Fills a login form in a WinForms WebBrowser once a page has loaded, setting the user and
 * password field values and then clicking the submit element. It returns silently unless the
 * loaded path contains loginUrl, a document is present and all three elements are found by id.
 */
using System.Windows.Forms;

namespace Lorrerex.Library.WebIntegration
{
  public class WebbrowserCredentialService
  {
    public void AutoFillUserCredentials(WebBrowser webBrowser,
      WebBrowserDocumentCompletedEventArgs e,
      string userFieldName, string passwordFieldName, string submitButtonName,
      string username, string password, string loginUrl)
    {
      if(!e.Url.AbsolutePath.Contains(loginUrl))
        return;

      var document = webBrowser.Document;

      if(document==null)
        return;
      var userElement = document.GetElementById(userFieldName);
      var passwordElement = document.GetElementById(passwordFieldName);
      var submit = document.GetElementById(submitButtonName);

      if(userElement==null || passwordElement==null || submit==null)
        return;

      userElement.SetAttribute("value", username);
      passwordElement.SetAttribute("value", password);
      // The values are set before the click, so the form submits with the filled credentials.
      submit.InvokeMember("click");
    }
  }
}
