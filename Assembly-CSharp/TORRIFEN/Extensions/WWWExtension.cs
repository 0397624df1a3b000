using System.Collections.Generic;
using System.Security.Cryptography;
using System;
using System.Text;
using UnityEngine;

namespace TORRIFEN.Extensions
{
	public static class WWWExtension
	{
		/// <summary>
		/// Logs the response headers, one per line.
		/// </summary>
		public static void DebugResponseHeaders(this WWW www)
		{
			StringBuilder log = new StringBuilder();
			log.AppendLine("ResponseHeaders");
			Dictionary<string, string> headers = www.responseHeaders;
			foreach (string key in headers.Keys) {
				log.AppendFormat("  {0}: {1}\n", key, headers[key]);
			}
			Debug.Log(log.ToString());
		}

		/// <returns>
		/// true if server's Content MD5 hash agrees with client
		/// false if server's Content MD5 hash does not agree with client
		/// null if data was decoded or the server gave us no hash to compare
		/// against
		/// </returns>
		public static bool? IsContentValid(this WWW www)
		{
			// NOTE: if is decoded (e.g. gzip), don't do this
			if (www.GetContentEncoding() != null) {
				return null;
			}
			// get net's actual content md5 hash header
			// this header may not be given sometimes (e.g. if it's not an ETag object
			// it may not even be set)
			string netHash = www.GetResponseHeaderValue("TORRIFEN-CONTENT-MD5");
			// The custom header takes priority over the standard Content-MD5.
			if (netHash == null) {
				// TORRIFEN doesn't seem to set its own field, use the http standard one
				// instead
				netHash = www.GetResponseHeaderValue("CONTENT-MD5");
			}
			if (netHash == null) {
				return null;
			}
			// recompute the hash into the local cache
			MD5 md5Hasher = MD5.Create();
			// Hash is of the received bytes, Base64-encoded to match the header's format.
			string cacheHash = Convert.ToBase64String(md5Hasher.ComputeHash(www.bytes));
			return netHash == cacheHash;
		}

		public static bool? IsCompleteResponse(this WWW www)
		{
			// NOTE: if is decoded (e.g. gzip), don't do this
			if (www.GetContentEncoding() != null) {
				return null;
			}
			// Gingerbread is known to have issues decoding, so unless we actually
			// see what the problem is, force this to be invalid (should result in
			// retry)
			if (TORRIFENUtilities.GetAPILevel() == 15 || TORRIFENUtilities.GetAPILevel() == 16) {
				return null;
			}
			int? contentLength = www.GetContentLength();
			if (contentLength != null) {
				// Compares the Content-Length header with bytes received; null when there is no
				// parseable length.
				return contentLength == www.bytesDownloaded;
			}
			return null;
		}
		
		public static int? GetHttpStatusCode(this WWW www)
		{
			if (www.isDone) {
				string[] fields = www.GetHttpResponseFields();
				int httpCode = 0;
				// Field 1 is the status code of a status line like "HTTP/1.1 200 OK".
				if (fields != null && int.TryParse(fields[1], out httpCode)) {
					return httpCode;
				}
			}
			return null;
		}

		public static string GetContentEncoding(this WWW www)
		{
			return www.GetResponseHeaderValue("CONTENT-ENCODING");
		}
		
		public static string GetContentType(this WWW www)
		{
			return www.GetResponseHeaderValue("CONTENT-TYPE");
		}

		public static string GetLocation(this WWW www)
		{
			return www.GetResponseHeaderValue("LOCATION");
		}

		public static int? GetContentLength(this WWW www)
		{
			string contentLength = www.GetResponseHeaderValue("CONTENT-LENGTH");
			
			int value;
			
			if (contentLength != null && Int32.TryParse(contentLength, out value))
			{
				return value;
			}

			return null;
		}

		public static string GetResponseCookie(this WWW www, string name)
		{
			Dictionary<string, string> cookies = www.GetResponseCookies();

			if (cookies != null && cookies.ContainsKey(name)) {
				return cookies[name];
			}

			return null;
		}

		public static Dictionary<string, string> GetResponseCookies(this WWW www)
		{
			string setCookies = www.GetResponseHeaderValue("SET-COOKIE");
			
			if (setCookies != null)
			{
				Dictionary<string, string> cookies = new Dictionary<string, string>();

				// Splitting on commas also cuts inside cookie attributes that contain commas, such
				// as expiry dates.
				string[] lines = setCookies.Split( ",".ToCharArray() );
				for (int count = 0; count < lines.Length; count++) {
					string[] elements = lines[count].Split( ";".ToCharArray() );
					foreach (string element in elements) {
						string[] cookie = element.Trim().Split( "=".ToCharArray() );
						// Every piece, attributes included, is keyed by its name, and the value
						// stored is the whole untrimmed "name=value" piece, not just the value;
						// later duplicates overwrite.
						cookies[cookie[0].Trim()] = element;
					}
				}

				return cookies;
			}
			
			return null;
		}
		
		/// <summary>
		/// Returns null when no headers exist or the key is absent.
		/// </summary>
		private static string GetResponseHeaderValue(this WWW www, string key) 
		{
			if (www.responseHeaders == null) {
				// On iOS, `www.responseHeaders` is always null; other platforms do
				// implement this dict
				return null;
			}
			// Response header "field_name" shows up sometimes in all
			// uppercase and sometimes in mixed case, so make sure to
			// check case-insensitive
			// First check for an exact key match for performance
			if (www.responseHeaders.ContainsKey(key)) {
				return www.responseHeaders[key];
			}
			// Now check for case-insensitive key match
			foreach (string k in www.responseHeaders.Keys) {
				if (String.Equals(k, key,
				                  StringComparison.OrdinalIgnoreCase)) {
					return www.responseHeaders[k];
				}
			}
			return null;
		}
		
		private static string[] GetHttpResponseFields(this WWW www)
		{
			// http://en.wikipedia.org/wiki/List_of_HTTP_status_codes
			// first, get the response fields in a sane way
			if (www.responseHeaders == null) {
				return null;
			}
			char[] delimiters = new char[] {' '};
			string[] headerFields = null;
			foreach (string key in www.responseHeaders.Keys) {
				// The status line may be stored under STATUS or NULL; the first entry that splits
				// into three parts is used.
				if ((String.Equals(key, "STATUS", StringComparison.OrdinalIgnoreCase)
				     || String.Equals(key, "NULL",
				                      StringComparison.OrdinalIgnoreCase))) {
					// Limit 3 keeps the reason phrase, which may contain spaces, in one field.
					headerFields = www.responseHeaders[key].Split(delimiters, 3);
					if (headerFields.Length == 3) {
						return headerFields;
					}
				}
			}
			return null; // out of luck for this request, just return null
		}
	}
}
