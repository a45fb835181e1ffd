/*
 * Strips bracket tags from text. A tag is removed together with the text it wraps up to a "[-"
 * closer, then any tags left over are removed. IndexPair holds a start and end index.
 */
using UnityEngine;
using System.Text; // StringBuilder
using System.Text.RegularExpressions; // BBCode için

public static partial class hsUtils {
	// Gerekli yardımcı sınıf
	public class IndexPair {
		public IndexPair(int start,int end){
			this.Start=start;
			this.End=end;
		}
		public int Start{get;set;}
		public int End{get;set;}
	}

	public static string RemoveBBCodeAndContent(string input){
		// [ ... ] [-]  formatındaki blokları temizler
		string pattern1 = @"\[[^\]]+\](.*?)\[\-[^\]]*\]";
		// Repeats until no tag-and-closer block remains; "[ff0000]Red[-] text" becomes " text",
		// and the final Trim leaves "text".
		while (Regex.IsMatch(input, pattern1)) {
			input = Regex.Replace(input, pattern1, string.Empty);
		}
		// Geri kalan [ ... ] etiketlerini temizle
		string pattern2 = @"\[[^\]]+\]";
		input = Regex.Replace(input, pattern2, string.Empty);
		return input.Trim();
	}
}
