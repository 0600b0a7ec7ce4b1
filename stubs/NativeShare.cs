// Stand-in for the NativeShare plug-in, not the plug-in: the phone's share sheet is not rebuilt.
// Share() prints one line with the text and the file, as the share sheet would offer them.
using System;

public class NativeShare {
    private string file = "", text = "";

    public NativeShare AddFile(string filePath) {
        file = filePath;
        return this;
    }
    public NativeShare SetText(string text) {
        this.text = text;
        return this;
    }
    public void Share() => Console.WriteLine("Share: " + text + " | " + file);
}
