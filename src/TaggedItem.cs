/*
 * Represents a tag whose Text and Description may hold nested tags, plus an optional image.
 * Update, called by each value constructor, parses both strings with ItemBase.Decompose. It caches
 * the pieces, the nested tags as TaggedItem, the plain text with tag markup stripped but bodies
 * kept, and the combined tag list. The read-only properties expose these caches, so setting Text
 * or Description directly leaves them stale until Update runs again. The image is held as JPEG
 * Base64 and decoded into an Image on first read. IsRelated compares the cached plain strings and
 * nested tag texts of two items.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;

namespace me.jp
{
    /// <summary>タグ付きのアイテム</summary>
    public class TaggedItem : ItemBase
    {
        /// <summary>種類に対応するシステム</summary>
        private SystemDefine typeOfSystem;

        /// <summary>関連するタグ</summary>
        private TaggedItem[] relatedTags = null;

        /// <summary>処理待ちテクスト</summary>
        private ItemBase[] decomposedText = new ItemBase[0];

        /// <summary>処理待ちの内テクストのタグのみ</summary>
        private TaggedItem[] textTags = new TaggedItem[0];

        /// <summary>処理待ちテクストの内タグをのぞいたもの</summary>
        private string noTaggedText = "";


        /// <summary>処理待ちディスクリプション</summary>
        private ItemBase[] decomposedDescription = new ItemBase[0];

        /// <summary>処理待ちディスクリプションの内タグのみ</summary>
        private TaggedItem[] descriptionTags = new TaggedItem[0];

        /// <summary>処理待ちディスクリプションの内タグをのぞいたもの</summary>
        private string noTaggedDescription = "";

        /// <summary>テクストとディスクリプション両方のタグ</summary>
        private TaggedItem[] allTags = new TaggedItem[0];

        /// <summary>画像</summary>
        private Image image = null;

        /// <summary>画像（Base64）</summary>
        private string imageBase64 = "";

        /// <summary>システムに登録しておく画像</summary>
        public string ImagePath = "";

        /// <summary>画像</summary>
        public Image Image {
            // Lazy decode: the Image is built from the Base64 only when none is cached, and stays
            // cached until either setter runs.
            get { if (image == null && imageBase64.Length > 0) {
                    byte[] bmpByte = Convert.FromBase64String(imageBase64);
                    // GDI+ は画像を使う間ストリームを読むので、ストリームは閉じない
                    MemoryStream ms = new MemoryStream(bmpByte);
                    image= Image.FromStream(ms);
                }
                return image;
            }
            set {
                image = value;
                // Null clears both forms; otherwise the Base64 is refreshed from the new image.
                if (image == null) { imageBase64 = ""; return; }
                using (MemoryStream ms = new MemoryStream()) {
                    // The stored form is always JPEG, so a later decode yields a re-encoded JPEG,
                    // not the image as passed in.
                    image.Save(ms, ImageFormat.Jpeg);
                    List<byte> bmp = new List<byte>();
                    ms.Seek(0, SeekOrigin.Begin);
                    // Copies the stream in 1024-byte chunks, trimming the last: 2500 bytes give
                    // 1024, 1024 and 452.
                    do {
                        byte[] buff = new byte[1024];
                        int size = ms.Read(buff, 0, buff.Length);
                        if (size == buff.Length) {
                            bmp.AddRange(buff);
                        } else {
                            byte[] r = new byte[size];
                            for (int i = 0; i < size; i++) { r[i] = buff[i]; }
                            bmp.AddRange(r);
                        }
                    } while (ms.Position < ms.Length);
                    imageBase64 = Convert.ToBase64String(bmp.ToArray());
                }
            }
        }

        /// <summary>イメージが文字型に変換されたもの</summary>
        public string ImageBase64 {
            get { return imageBase64; }
            set {
                // Dropping the cached image makes the next Image read decode this new string.
                imageBase64 = value;
                image = null;
            }
        }

        /// <summary>関連するタグ</summary>
        public TaggedItem[] RelatedTags {
            get { return relatedTags; }
            set { relatedTags = value; }
        }

        /// <summary>処理待ちテクスト</summary>
        public ItemBase[] DecomposedText {
            get { return decomposedText; }
        }

        /// <summary>処理待ちの内テクストのタグのみ</summary>
        public TaggedItem[] TextTags {
            get { return textTags; }
        }

        /// <summary>処理待ちテクストの内タグをのぞいたもの</summary>
        public string NoTaggedText {
            get { return noTaggedText; }
        }

        /// <summary>処理待ちディスクリプション</summary>
        public ItemBase[] DecomposedDescription {
            get { return decomposedDescription; }
        }

        /// <summary>処理待ちディスクリプションの内タグのみ</summary>
        public TaggedItem[] DescriptionTags {
            get { return descriptionTags; }
        }

        /// <summary>処理待ちディスクリプションの内タグをのぞいたもの</summary>
        public string NoTaggedDescription {
            get { return noTaggedDescription; }
        }

        /// <summary>テクストとディスクリプション両方のタグ</summary>
        public TaggedItem[] AllTags {
            get { return allTags; }
        }

        /// <summary>種類に対応するシステム</summary>
        public SystemDefine TypeOfSystem {
            get { return typeOfSystem; }
        }
        
        /// <summary>コンストラクタ</summary>
        /// <param name="itemBase">処理前のアイテム</param>
        /// <param name="defines">システムの定義</param>
        public TaggedItem(TaggedItem itemBase, SystemDefine[] defines)
            : this(itemBase.Text, itemBase.Type, itemBase.Description, defines) {
            // Only this copy constructor carries the image over; it goes through ImageBase64, so
            // the image is decoded again on demand.
            this.ImagePath = itemBase.ImagePath;
            this.ImageBase64 = itemBase.ImageBase64;
        }

        /// <summary>コンストラクタ</summary>
        /// <param name="text">テクスト文字列</param>
        /// <param name="type">タグの種類</param>
        /// <param name="description">説明</param>
        /// <param name="defines">システムの定義</param>
        public TaggedItem(string text, string type, string description, SystemDefine[] defines)
            : base(text, type, description, "") {
            // The base constructor passes "" as SystemType, so a TaggedItem's SystemType stays
            // empty; Update then builds all caches.
            Update(text, type, description, defines);
        }

        /// <summary>コンストラクタ</summary>
        /// <param name="itemBase">処理前のアイテム</param>
        /// <param name="defines">システムの定義</param>
        public TaggedItem(ItemBase itemBase, SystemDefine[] defines)
            : this(itemBase.Text, itemBase.Type, itemBase.Description, defines) {}

        /// <summary>更新する</summary>
        /// <param name="text">テクスト文字列</param>
        /// <param name="type">タグの種類</param>
        /// <param name="description">説明</param>
        /// <param name="defines">システムの定義</param>
        public void Update(string text, string type, string description, SystemDefine[] defines) {
            Text = text;
            Type = type;
            Description = description;

            // Null when Type matches no define's Text.
            typeOfSystem = SystemDefine.Find(defines, Type);

            //テクストの解析
            decomposedText = ItemBase.Decompose(defines, Text);
            List<TaggedItem> textTagList = new List<TaggedItem>();
            noTaggedText = "";
            // Joins all piece texts: "a[A:b]c" gives "abc", since tag pieces contribute their
            // body.
            for (int i = 0; i < decomposedText.Length; i++) {
                noTaggedText += decomposedText[i].Text;
                if (!decomposedText[i].IsCdata()) {
                    // Each tag piece is rebuilt as a fresh TaggedItem, whose own Update parses its
                    // body again.
                    textTagList.Add(new TaggedItem(decomposedText[i], defines));
                }
            }
            textTags = textTagList.ToArray();

            //説明の解析
            decomposedDescription = ItemBase.Decompose(defines, Description);
            List<TaggedItem> descriptionTagsList = new List<TaggedItem>();
            noTaggedDescription = "";
            for (int i = 0; i < decomposedDescription.Length; i++) {
                noTaggedDescription += decomposedDescription[i].Text;
                if (!decomposedDescription[i].IsCdata()) {
                    descriptionTagsList.Add(new TaggedItem(decomposedDescription[i], defines));
                }
            }
            descriptionTags = descriptionTagsList.ToArray();

            //テクストと説明の全てのタグ
            List<TaggedItem> allTagsList = new List<TaggedItem>();
            // Text tags come first, then description tags.
            allTagsList.AddRange(textTags);
            allTagsList.AddRange(descriptionTags);
            allTags = allTagsList.ToArray();
        }

        /// <summary>テクストをリンクラベルセットする</summary>
        /// <param name="linkLabel">リンクラベル</param>
        public void SetTextToLinkLabel(LinkLabel linkLabel) {
            // True lets untagged text link to this item as a whole; the description call passes
            // false, so it never does.
            SetLinkLabel(linkLabel, decomposedText, true);
        }
        
        /// <summary>説明をリンクラベルセットする</summary>
        /// <param name="linkLabel">リンクラベル</param>
        public void SetDescriptionToLinkLabel(LinkLabel linkLabel) {
            SetLinkLabel(linkLabel, decomposedDescription, false);
        }
        
        /// <summary>引数のタグと関連するか</summary>
        /// <param name="item">調べるタグ</param>
        /// <returns>引数のタグと関連する時はtrueを返す</returns>
        public bool IsRelated(TaggedItem item) {
            // Two items are related when either one's plain text or description contains the
            // other's, in either direction. An empty description is left out because every string
            // contains "". Empty plain text is not left out, so it matches anything. Example:
            // "apple pie" and "pie" are related.
            bool isRelate = false;
            string mytext = NoTaggedText;
            string mydescription = NoTaggedDescription;
            string text = item.NoTaggedText;
            string description = item.NoTaggedDescription;

            //テクスト部分どうし
            if (mytext.IndexOf(text) >= 0 || text.IndexOf(mytext) >= 0 ||
                (mydescription.Length > 0 && (mydescription.IndexOf(text) >= 0 || text.IndexOf(mydescription) >= 0)) ||
                (description.Length > 0 && (mytext.IndexOf(description) >= 0 || description.IndexOf(mytext) >= 0)) ||
                (mydescription.Length > 0 && description.Length > 0 &&
                (mydescription.IndexOf(description) >= 0 || description.IndexOf(mydescription) >= 0))) {
                isRelate = true;
            }

            //自分のテクストを含めて比較
            if (!isRelate) {
                // Next, own plain text and description are compared with the bodies of the other
                // item's nested tags, skipping tags whose Type is "D".
                foreach (TaggedItem it in item.AllTags) {
                    if (!it.IsCdata() && it.Type != "D") {
                        if (mytext.IndexOf(it.Text) >= 0 || it.Text.IndexOf(mytext) >= 0 ||
                            (mydescription.Length > 0 && (mydescription.IndexOf(it.Text) >= 0 || it.Text.IndexOf(mydescription) >= 0))) {
                            isRelate = true;
                            break;
                        }
                    }
                }
            }

            //自分の説明を含めて比較
            if (!isRelate) {
                // Mirror of the step above: the other item's plain strings against this item's
                // nested tags.
                foreach (TaggedItem it in AllTags) {
                    if (!it.IsCdata() && it.Type != "D") {
                        if (text.IndexOf(it.Text) >= 0 || it.Text.IndexOf(text) >= 0 ||
                            (description.Length > 0 && (description.IndexOf(it.Text) >= 0 || it.Text.IndexOf(description) >= 0))) {
                            isRelate = true;
                            break;
                        }
                    }
                }
            }
            return isRelate;
        }
    }
}
