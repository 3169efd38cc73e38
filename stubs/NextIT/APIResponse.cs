// Replaces the maker's NextIT.WebServer.Core library, which is not available here: only the
// members that the program calls.
namespace NextIT.WebServer.Core.Base
{
    /// <summary>
    /// The JSON envelope of an API answer: {"Success": ..., "Data": ...}.
    /// </summary>
    public class APIResponse
    {
        public bool Success { get; set; }
        public object Data { get; set; }

        public APIResponse(bool success, object data)
        {
            Success = success;
            Data = data;
        }
    }
}
