/*
 * Builds a PDF order sheet in the app's persistent data folder and shares it. addImageWithPDF
 * collects the colors in use and writes a title, date, color list and bed type, then asks
 * ScreenshotGenerator for up to three views from different cameras and embeds each one. The saved
 * path and order name stay in fields so Share can later pass them to NativeShare.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using iTextSharp.text;
using iTextSharp.text.pdf;

public class PDFTest : MonoBehaviour {

    private string sharePath = "";
    private string orderFor = "";
    [SerializeField]
    private GameObject fileName;
    [SerializeField]
    private GameObject[] objectsYouCanColor;
    [SerializeField]
    private GameObject canvasFileName;
    [SerializeField]
    private GameObject canvasFileSavedTo;
    [SerializeField]
    private Text textFileSavedTo;
    HashSet<Material> _materials;
    
    /// <summary>
    /// Gathers the distinct materials of active colorable objects and returns the first three
    /// characters of each name, space-separated, skipping a prefix the string already contains; two
    /// materials whose names start with "Red" yield "Red ". Each object is also set to white,
    /// clearing the green highlight Coloring applies, and a failure on one object is printed and
    /// that object skipped.
    /// </summary>
    string GetMaterials() {
        HashSet<Material> _materials = new HashSet<Material>();
        foreach(GameObject go in objectsYouCanColor) {
            try {
                if (go.activeInHierarchy) {
                    _materials.Add(go.GetComponent<MeshRenderer>().material);
                    go.GetComponent<MeshRenderer>().material.color = Color.white;
                }
            } catch(Exception exc) {
                print(exc);
            }
        }
        string materials_str = "";
        foreach (var m in _materials) {
            print(m.name);
            if(!materials_str.Contains(m.name.Substring(0, 3)))
                materials_str += m.name.Substring(0, 3) + " ";
        }
        return materials_str;
    }

    public void ShowHideCanvasFilaName() {
        canvasFileName.SetActive(!canvasFileName.activeInHierarchy);
    }

    public void ShowHideCanvasFileSavedTo() {
        canvasFileSavedTo.SetActive(!canvasFileSavedTo.activeInHierarchy);
    }

    void Start() {

    }

    public void addImageWithPDF() {
        string materials = GetMaterials();

        print("MATERIALS = " + materials);

        string fileName = this.fileName.GetComponent<InputField>().text;
        orderFor = fileName;
        // Spaces become underscores and a trailing underscore is always added: "a b" gives "a_b_"
        // and the single word "a" gives "a_", after which the timestamp is appended.
        string[] fileNames = fileName.Split(' ');
        string fileN = "";
        if (fileNames.Length > 1) {
            foreach (string n in fileNames) {
                fileN += n + "_";
            }
        } else fileN = fileName + "_";

        string day = DateTime.Now.ToString("dd-MM-yyyy_HH-mm");
        string date = "Date: " + DateTime.Now.ToString("dd/MM/yyyy HH:mm");
        fileN += day;
        string filePath = Application.persistentDataPath + "/" + fileN + ".pdf";
        sharePath = filePath;
        
        textFileSavedTo.text = "Ваш файл сохранен в " + filePath;
        // Courier with CP1252 encoding; the title uses 18pt bold and the following paragraphs 14pt
        // regular.
        BaseFont baseFont = BaseFont.CreateFont(BaseFont.COURIER, BaseFont.CP1252, false);
        iTextSharp.text.Font myFont = new iTextSharp.text.Font(baseFont, 18f, iTextSharp.text.Font.BOLD);

        // PdfWriter attaches to the document, which must be opened before content is added; Close
        // at the end finalizes the file.
        FileStream fStream = new FileStream(filePath, FileMode.Create);
        Document document = new Document();
        PdfWriter.GetInstance(document, fStream);
        document.Open();
        Paragraph someText = new Paragraph(fileName, myFont);
        someText.Alignment = Element.ALIGN_CENTER;
        document.Add(someText);
        myFont = new iTextSharp.text.Font(baseFont, 14f, iTextSharp.text.Font.NORMAL);
        document.Add(Chunk.Newline);
        Paragraph dateParag = new Paragraph(date, myFont);
        dateParag.Alignment = Element.ALIGN_LEFT;
        document.Add(dateParag);
        Paragraph materialsParag = new Paragraph("Colors: " + materials, myFont);
        materialsParag.Alignment = Element.ALIGN_LEFT;
        document.Add(materialsParag);

        string bedText = "Bed type: ";
        if (BedsChanger.bedType == null)
            bedText += "Anry";
        else
            bedText += BedsChanger.bedType.name;
        Paragraph bedParag = new Paragraph(bedText, myFont);
        bedParag.Alignment = Element.ALIGN_LEFT;
        document.Add(bedParag);

        // Whites the colorable objects again just before the screenshots are taken.
        foreach (GameObject go in objectsYouCanColor) {
            try {
                if (go.activeInHierarchy) {
                    go.GetComponent<MeshRenderer>().material.color = Color.white;
                }
            } catch (Exception exc) {
                print(exc);
            }
        }

        print("Taking screen...");
        ScreenshotGenerator.ChangeCameraTo2();
        ScreenshotGenerator.TakeScreenShot();

        // The same path is read after each of the three TakeScreenShot calls.
        string imgPath = Application.persistentDataPath + "/Screenshots/screen.jpg";
        iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(imgPath);
        image.Alignment = Element.ALIGN_CENTER;
        image.ScaleToFit(300, 300);
        // Each later view is captured only if the previous image was added; the third switches
        // camera and raises the capture size to 2000 by 1500 before its shot.
        if (document.Add(image)) {
            document.Add(Chunk.Newline);
            ScreenshotGenerator.ChangeCameraTo3();
            print("Taking screen...");
            ScreenshotGenerator.TakeScreenShot();
            image = iTextSharp.text.Image.GetInstance(imgPath);
            image.Alignment = Element.ALIGN_CENTER;
            image.ScaleToFit(300, 300);
            if (document.Add(image)) {
                ScreenshotGenerator.ChangeCameraTo4();
                ScreenshotGenerator.captureWidth = 2000;
                ScreenshotGenerator.captureHeight = 1500;
                print("Taking screen...");
                ScreenshotGenerator.TakeScreenShot();
                image = iTextSharp.text.Image.GetInstance(imgPath);
                image.Alignment = Element.ALIGN_CENTER;
                image.ScaleToFit(300, 300);
                document.Add(Chunk.Newline);
                document.Add(image);
            }
        }
        document.Close();
        ShowHideCanvasFileSavedTo();
    }
    public void Share() {
        StartCoroutine(TakeScreenshotAndShare());
    }
    /// <summary>
    /// Waits for the end of the frame, then shares the file from the latest addImageWithPDF call
    /// with a caption built from its order name.
    /// </summary>
    IEnumerator TakeScreenshotAndShare() {
        yield return new WaitForEndOfFrame();
        new NativeShare().AddFile(sharePath).SetText("Заказ " + orderFor).Share();
    }
}
