using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace OutputUtils
{
    public static class UtilityMethods
    {
        public static void SuppressCookiePersistence(Window window)
        {
            const int INTERNET_SUPPRESS_COOKIE_PERSIST = 3;
            const int INTERNET_OPTION_SUPPRESS_BEHAVIOR = 81;

            // The option value is written to unmanaged memory because InternetSetOption takes a
            // pointer; the size passed below is 4, the byte size of an int.
            var optionPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(int)));
            Marshal.StructureToPtr(INTERNET_SUPPRESS_COOKIE_PERSIST, optionPtr, true);
            // Applies to the process's WinINet session, so it takes a null internet handle; cookies
            // set afterwards are kept only for the session and not written to disk.
            NativeMethods.InternetSetOption(IntPtr.Zero, INTERNET_OPTION_SUPPRESS_BEHAVIOR,
                optionPtr, 4);
            Marshal.FreeCoTaskMem(optionPtr);
        }

        public static void SuppressScriptErrors(WebBrowser browser)
        {
            // Silent mode has to be set after each navigation, because the underlying browser
            // object is only reachable once a document has loaded.
            browser.Navigated += OnScriptSuppressedBrowserNavigated;
        }

        private static void OnScriptSuppressedBrowserNavigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            var webBrowser = sender as WebBrowser;
            if (webBrowser == null) return;
            // Before any document has loaded Document is null, and the handler then returns
            // without doing anything.
            var serviceProvider = webBrowser.Document as NativeMethods.IOleServiceProvider;
            if (serviceProvider == null) return;
            var IID_IWebBrowserApp = new Guid("0002DF05-0000-0000-C000-000000000046");
            var IID_IWebBrowser2 = new Guid("D30C1661-CDAF-11d0-8A3E-00C04FC9E26E");

            object webBrowser2;
            serviceProvider.QueryService(ref IID_IWebBrowserApp, ref IID_IWebBrowser2, out webBrowser2);
            // Setting Silent through COM late binding stops script error dialogs from appearing;
            // the call is skipped when QueryService returns no object.
            webBrowser2?.GetType().InvokeMember("Silent", System.Reflection.BindingFlags.Instance |
                                                          System.Reflection.BindingFlags.Public |
                                                          System.Reflection.BindingFlags.PutDispProperty, null,
                webBrowser2, new object[] { true });
        }
        /// <summary>
        /// Returns the file name without its extension unless that name is a GUID or the file sits
        /// in the temp folder. In those cases it returns the creation time, e.g.
        /// "2021-03-04_15-06-07".
        /// </summary>
        public static string GetUploadFileName(string filePath)
        {
            var fileName = Path.GetFileNameWithoutExtension(filePath);
            // GetTempPath ends with a backslash and GetDirectoryName does not, so one is appended
            // before the two are compared.
            var inTempDir = Path.GetDirectoryName(filePath) + @"\" == Path.GetTempPath();
            if (!Guid.TryParse(fileName, out _) && !inTempDir)
            {
                return fileName;
            }

            var fileInfo = new FileInfo(filePath);
            return fileInfo.CreationTime.ToString(@"yyyy'-'MM'-'dd'_'HH'-'mm'-'ss");
        }

        public static string GetProductVersion()
        {
            ProcessModule mainModule = Process.GetCurrentProcess().MainModule;

            if (mainModule == null) { return string.Empty; }
            return new Version(mainModule.FileVersionInfo.ProductVersion).ToString(3);
        }
    }

    /// <summary>
    /// Retries requests with exponential backoff. After the last try it asks the user whether to
    /// retry; only one call shows that question at a time.
    /// </summary>
    internal static class WebRequestRetryer
    {
        private const int MaxRetries = 5;

        private static bool _shouldRetry;
        private static string _errorTitle;
        private static string _errorBody;
        private static int _masterRequestId = -1;
        private static int _lastRequestId;
        private static readonly object ThreadLock = new object();

        /// <summary>
        /// Call this before DoRequestAsync, because the error box shows these strings as they are
        /// at that moment.
        /// </summary>
        public static void SetErrorText(string title, string body)
        {
            _errorTitle = title;
            _errorBody = body;
        }

        /// <summary>
        /// Don't pass a function with args that are only valid the first time through like streams.
        /// </summary>
        public static async Task<HttpResponseMessage> DoRequestAsync(Func<Task<HttpResponseMessage>> request,
             System.Threading.CancellationToken cancelToken)
        {
            // Identifies this call, whose continuations may run on any pool thread.
            var requestId = System.Threading.Interlocked.Increment(ref _lastRequestId);
            for (var i = 0; i < MaxRetries; i++)
            {
                var isLastTry = i == MaxRetries - 1;
                try
                {
                    var httpResponseMessage = await request().ConfigureAwait(false);
                    // A successful request by the call that owns the error box releases that
                    // ownership, so the next failure can show the box again.
                    if (_masterRequestId == requestId)
                    {
                        _masterRequestId = -1;
                    }

                    return httpResponseMessage;
                }
                catch (HttpRequestException)
                {
                    if (!isLastTry)
                    {
                        // Waits about 2^i seconds plus up to one second of jitter: 1 to 2 s after
                        // the first try, up to 16 to 17 s before the fifth.
                        await Task.Delay((1 << i) * 1000 + new Random().Next(1001), cancelToken);
                    }
                }
                catch (TaskCanceledException)
                {
                    // A TaskCanceledException with no cancellation requested is treated as a
                    // timeout and retried like a network error.
                    if (!cancelToken.IsCancellationRequested && !isLastTry)
                    {
                        await Task.Delay((1 << i) * 1000 + new Random().Next(1001), cancelToken);
                    }
                }
                catch
                {
                    // Any other exception skips the remaining tries and goes straight to asking
                    // the user.
                    isLastTry = true; // Abort this try because unrecoverable error
                }

                if (cancelToken.IsCancellationRequested)
                {
                    return null;
                }

                if (isLastTry)
                {
                    // Calls that do not own the error box wait on the lock, then reuse
                    // _shouldRetry from the owner's answer.
                    ShowOrWaitForErrorMessageBox(requestId);
                    if (_shouldRetry)
                    {
                        // The loop's i++ runs next, so a retry after the prompt gets MaxRetries -
                        // 1 tries, with backoff starting at 2 s.
                        i = 0;
                    }

                    else
                    {
                        return null;
                    }
                }
            }

            return null;
        }

        private static void ShowOrWaitForErrorMessageBox(int requestId)
        {
            lock (ThreadLock)
            {
                if (_masterRequestId == -1 || _masterRequestId == requestId)
                {
                    _masterRequestId = requestId;
                    _shouldRetry = MessageBox.Show(_errorBody, _errorTitle,
                                       MessageBoxButton.YesNo) ==
                                   MessageBoxResult.Yes;
                }
            }
        }
    }
}
