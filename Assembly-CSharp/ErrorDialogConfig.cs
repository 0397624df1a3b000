/*
 * Describes error dialogs loaded from an XML config: a fallback dialog for asset errors, plus a
 * list of requests that each pair include and exclude filters with a dialog. Each filter attribute
 * string is turned into a Matcher as it is deserialized. An attribute left out stays as the shared
 * matcher that accepts everything. The instance property reloads and reparses the resource on
 * every read, so each caller gets a fresh object.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using UnityEngine;

[XmlRoot("errorDialogConfig")]
public class ErrorDialogConfig {
    /// <summary>
    /// A single always-true matcher shared by every unset filter field and every empty attribute.
    /// </summary>
    private static NullMatcher nullMatcher = new NullMatcher();

	public class Dialog {
		[XmlElement("mainText")]
		public string mainText;

		[XmlElement("subText")]
		public string subText;

		[XmlArray("buttons")]
		[XmlArrayItem("button")]
		public Button[] buttons;
	}

	public class Button {
		[XmlAttribute("action")]
		public ErrorDialogAction action;

		[XmlAttribute("label")]
		public string label;

        /// <summary>
        /// XmlSerializer needs this parameterless constructor.
        /// </summary>
        public Button() {
        }
        
        public Button(ErrorDialogAction action, string label) {
            this.action = action;
            this.label = label;
		}
	}
	
	public class Filter {
		[XmlIgnore]
        public Matcher type = nullMatcher;

        [XmlIgnore]
        public Matcher context = nullMatcher;

        [XmlIgnore]
        public Matcher transportError = nullMatcher;
		
		[XmlIgnore]
        public Matcher httpStatus = nullMatcher;
        
        [XmlIgnore]
        public Matcher apiError = nullMatcher;
        
        [XmlIgnore]
        public Matcher serverError = nullMatcher;

		/// <summary>
		/// The base filter reports Include. In Request, the XML element name picks the subclass and
		/// so decides the mode.
		/// </summary>
		public virtual FilterMode mode {
			get { return FilterMode.Include; }
		}

        /// <summary>
        /// The getter exists only for the serializer and always returns an empty string. What
        /// matters is the setter, which builds the matcher from the XML value.
        /// </summary>
        [XmlAttribute("type")]
		public string _type {
			get { return string.Empty; }
            set { type = CreateMatcher(value); }
		}

        [XmlAttribute("context")]
		public string _context {
			get { return string.Empty; }
            set { context = CreateMatcher(value); }
		}

        [XmlAttribute("transportError")]
		public string _transportError {
			get { return string.Empty; }
            set { transportError =  CreateMatcher(value); }
		}

        [XmlAttribute("httpStatus")]
		public string _httpStatus {
			get { return string.Empty; }
            set { httpStatus = CreateMatcher(value); }
		}
    
        [XmlAttribute("apiError")]
		public string _apiError {
			get { return string.Empty; }
            set { apiError = CreateMatcher(value); }
		}
    
        [XmlAttribute("serverError")]
		public string _serverError {
			get { return string.Empty; }
            set { serverError = CreateMatcher(value); }
		}
	}

    public class IncludeFilter : Filter {

	    public override FilterMode mode {
            get { return FilterMode.Include; }
        }
    }

    public class ExcludeFilter : Filter {

	    public override FilterMode mode {
            get { return FilterMode.Exclude; }
        }
    }
	
    public interface Matcher {
		bool IsMatch(string s);
	}

    private class NegateMatcher : Matcher {
		private Matcher matcher;

        public NegateMatcher(Matcher m) {
            matcher = m;
        }

        public bool IsMatch(string s) {
            return !matcher.IsMatch(s);
        }
    }

    private class StringMatcher : Matcher {
        private string s;

        public StringMatcher(string s) {
            this.s = s;
        }
        
        public bool IsMatch(string s) {
            // Exact, case-sensitive comparison.
            return s == this.s;
        }
    }

    private class ListMatcher : Matcher {
        private List<string> stringList;

        public ListMatcher(List<string> stringList) {
            // Copies the list, so later changes to the caller's list do not affect matching.
            this.stringList = new List<string>(stringList);
        }

        public bool IsMatch(string s) {
            return stringList.Contains(s);
        }
    }

    private class RegexMatcher : Matcher {
		private Regex regex;

        public RegexMatcher(Regex regex) {
            this.regex = regex;
        }

        public bool IsMatch(string s) {
            // Regex.IsMatch searches anywhere in the input, so "regex:40" also matches "404"
            // unless the pattern is anchored.
            return regex.IsMatch(s);
		}
	}

    public class NullMatcher : Matcher {
        public NullMatcher() {
        }

        public bool IsMatch(string s) {
            return true;
		}
	}

    private static Matcher CreateMatcher(string def) {
        // Null or empty input returns the shared always-true matcher.
        if(string.IsNullOrEmpty(def)) {
            // misc variable not set -- always match            
            return nullMatcher;
        }

        // Might be a negation of another matcher
        if(def.StartsWith("!")) {
            // Negation recurses on the rest of the string. "!!x" matches only "x", and a bare "!"
            // negates the empty rule, so it matches nothing.
            return new NegateMatcher(CreateMatcher(def.Substring(1)));
        }
        
        // It is a list of string -- deserialize to ListMatcher
        if(def.StartsWith("list:")) {
            // Splits on commas without trimming. "list:a, b" yields "a" and " b", so the input "b"
            // on its own does not match.
            return new ListMatcher(new List<string>(def.Substring(5).Split(',')));
        }
        
        // It is a regex string -- deserialize as regex
        if(def.StartsWith("regex:")) {
            // The pattern is compiled here, so an invalid pattern throws ArgumentException while
            // the config is parsed.
            return new RegexMatcher(new Regex(def.Substring(6)));
        }
        
        // otherwise, it's a string -- deserialize as string        
        return new StringMatcher(def);
    }

	public class Request {
		[XmlArray("filters")]
		[XmlArrayItem("include", typeof (IncludeFilter))]
		[XmlArrayItem("exclude", typeof (ExcludeFilter))]
		public Filter[] filters;

		[XmlElement("dialog")]
		public Dialog dialog;
	}

	public enum FilterMode {
		Include,
		Exclude
	}
	
	[XmlElement("assetErrorDialog")]
	public Dialog assetErrorDialog;

	[XmlArray("requests")]
	[XmlArrayItem("request")]
	public Request[] requests;
	
	public static ErrorDialogConfig instance {
		get {
			// The resource is loaded and parsed again on each access; nothing is cached.
			TextAsset textAsset = (TextAsset)TORRIFENResources.Load ("Config/errorDialogConfig", typeof(TextAsset));
			return XmlHelper.ParseXml<ErrorDialogConfig>(textAsset.text, null);
		}
	}
}
