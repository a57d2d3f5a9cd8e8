using UnityEngine;

public class resizeTheText : MonoBehaviour {

	/// <summary>
	/// Breaks the text at spaces into lines of at most lineLength characters; a longer word keeps a line
	/// of its own.
	/// </summary>
	public string ResolveTextSize(string input, int lineLength){
		string result = string.Empty;
		string line = string.Empty;
		foreach(string word in input.Split(' ')){
			if(line.Length > 0 && line.Length + 1 + word.Length > lineLength){
				result += line + "\n";
				line = word;
			} else {
				line = line.Length > 0 ? line + " " + word : word;
			}
		}
		return result + line;
	}
}
