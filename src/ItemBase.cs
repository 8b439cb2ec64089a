/*
 * Splits text into plain runs and bracketed tags, and shows the pieces in a LinkLabel. Decompose
 * builds a regex from the Text of each SystemDefine and cuts the input at each match. Plain runs
 * become ItemBase items typed "cdata" and tags become TaggedItem items, all kept in input order.
 * SetLinkLabel writes those pieces into a LinkLabel and makes each tag a link whose description
 * comes from the tag's matched SystemDefine. Equality compares Text and Type only, and IndexOf
 * relies on that.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Web;

namespace me.jp
{
    /// <summary>アイテムベース</summary>
    public class ItemBase
    {
        /// <summary>タグ付きのアイテム</summary>
        public object Tag = null;
        
        /// <summary>文字列</summary>
        public string Text = "";
        
        /// <summary>型</summary>
        public string Type = "";
        
        /// <summary>説明</summary>
        public string Description = "";

        /// <summary>システムの種類</summary>
        public string SystemType = "";

        /// <summary>コンストラクタ</summary>
        public ItemBase() { }
        
        /// <summary>コンストラクタ</summary>
        /// <param name="text">文字列</param>
        /// <param name="type">型</param>
        public ItemBase(string text, string type) {
            this.Text = text;
            this.Type = type;
        }

        /// <summary>コンストラクタ</summary>
        /// <param name="text">文字列</param>
        /// <param name="type">型</param>
        /// <param name="description">説明</param>
        /// <param name="systemType">システムの種類</param>
        public ItemBase(string text, string type, string description, string systemType)
            : this(text, type) {
            this.Description = description;
            this.SystemType = systemType;
        }

        /// <summary>システムのタグが付いているか</summary>
        /// <returns>システムのタグが付いているときはtrueを返す</returns>
        public bool IsSystem() { return Type.ToLower().Equals("define"); }

        /// <summary>タグがないか</summary>
        /// <returns>タグがないときはtrueを返す</returns>
        public bool IsCdata() { return Type.ToLower().Equals("cdata"); }

        /// <summary>システムの種類一覧を分解する</summary>
        /// <param name="systemDefines">システムの種類一覧</param>
        /// <param name="text">テクスト文字列</param>
        /// <returns>分解したアイテムの配列</returns>
        public static ItemBase[] Decompose(SystemDefine[] systemDefines, string text) {
            // The result always holds at least one item: input with no tag, even an empty string,
            // comes back as a single cdata piece.
            List<ItemBase> items = new List<ItemBase>();
            string typeList = "";
            for (int i = 0; i < systemDefines.Length; i++) {
                if (i > 0) { typeList += "|"; }
                typeList += systemDefines[i].Text;
            }
            // Defines with Text "A" and "B" give \[(A|B):.*?\]; the lazy .*? makes "[A:x] and
            // [B:y]" two matches, not one spanning both. With no defines the group is empty, so
            // only text like "[:x]" matches.
            string pattern = @"\[(" + typeList + @"):.*?\]";
            Regex reg = new Regex(pattern);
            MatchCollection mc = reg.Matches(text);
            int lastIndex = 0;
            foreach (Match m in mc) {
                // Both branches add the plain run before this match: the first covers text ahead
                // of the first tag, the second covers the gap after the previous tag; two tags
                // with nothing between them add no empty piece.
                if (items.Count == 0 && m.Index > 0) {
                    items.Add(new ItemBase(text.Substring(0, m.Index), "cdata"));
                } else if (m.Index > lastIndex) {
                    items.Add(new ItemBase(text.Substring(lastIndex, m.Index - lastIndex), "cdata"));
                }
                
                string str = m.Value;
                // For "[A:hello]" the first ':' is at 2 and the length is 9, so Substring(3, 5)
                // gives "hello" and the type is Substring(1, 1) = "A"; the first colon is used, so
                // "[A:b:c]" gives body "b:c".
                str = str.Substring(str.IndexOf(':') + 1, str.Length - str.IndexOf(':') - 2);
                string type = m.Value.Substring(1, m.Value.IndexOf(':') - 1);
                // The tag gets an empty description, and its constructor decomposes the body
                // again, so tags nested inside it are parsed too.
                items.Add(new TaggedItem(str, type, "", systemDefines));
                lastIndex = m.Index + m.Length;
            }
            // No match keeps the whole text as one cdata piece; otherwise any text after the last
            // tag is added as a trailing piece.
            if (mc.Count == 0) {
                items.Add(new ItemBase(text, "cdata"));
            } else if (lastIndex < text.Length) {
                items.Add(new ItemBase(text.Substring(lastIndex, text.Length - lastIndex), "cdata"));
            }
            return items.ToArray();
        }

        /// <summary>引数のアイテムのインデックスを返す</summary>
        /// <param name="items">アイテムの配列</param>
        /// <param name="item">調べるアイテム</param>
        /// <returns>引数のアイテムのインデックス</returns>
        public static int IndexOf(ItemBase[] items, ItemBase item) {
            // Matching goes through the Equals override, so a different object with the same Text
            // and Type counts; the first such index is returned, or -1.
            int ret = -1;
            for (int i = 0; i < items.Length; i++) {
                if (items[i].Equals(item)) {
                    ret = i;
                    break;
                }
            }
            return ret;
        }

        /// <summary>アイテムが等しいか</summary>
        /// <param name="obj">調べるアイテム</param>
        /// <returns>アイテムが等しいときはtrueを返す</returns>
        public override bool Equals(object obj) {
            // Description and SystemType are ignored here; TaggedItem does not override this, so
            // two tags with the same body and type are equal.
            ItemBase item = obj as ItemBase;
            if (item == null) { return false; }
            return Text.Equals(item.Text) && Type.Equals(item.Type);
        }

        /// <summary>ハッシュコードを取得する</summary>
        /// <returns>ハッシュコード</returns>
        public override int GetHashCode() { return Text.GetHashCode() ^ Type.GetHashCode(); }

        /// <summary>リンクラベルをセットする</summary>
        /// <param name="linkLabel">リンクラベル</param>
        /// <param name="decomposed">文字</param>
        /// <param name="setLinkIfOneTag">一つだけのタグでリンクがセットされる時はtrue</param>
        public void SetLinkLabel(LinkLabel linkLabel, ItemBase[] decomposed,bool setLinkIfOneTag) {
            // The label is cleared and rebuilt from scratch on each call.
            linkLabel.Text = "";
            linkLabel.Links.Clear();
            // A single untagged piece becomes one link to this item when the flag is set, so a
            // plain item is still clickable.
            if (setLinkIfOneTag && decomposed.Length == 1 && decomposed[0].Type == "cdata") {
                linkLabel.Links.Add(0, decomposed[0].Text.Length, this);
            }
            int idx = 0;
            for (int i = 0; i < decomposed.Length; i++) {
                string txt = decomposed[i].Text;
                // Shown text is capped near 512 characters: with idx 500 and a 20-character piece,
                // Remove(12) keeps 12 characters, "..." is added, and the loop stops after this
                // piece.
                if (idx + decomposed[i].Text.Length > 512) {
                    txt = txt.Remove(512 - idx);
                    txt += "...";
                    
                }
                linkLabel.Text += txt;
                if (decomposed[i].Type != "cdata") {
                    linkLabel.Links.Add(idx, txt.Length, decomposed[i]);
                    // The cast holds for arrays made by Decompose, whose non-cdata pieces are
                    // TaggedItem; the link's Description is taken from the define the tag type
                    // matched.
                    linkLabel.Links[linkLabel.Links.Count - 1].Description =
                        ((TaggedItem)decomposed[i]).TypeOfSystem.Description;
                }
                if (idx + decomposed[i].Text.Length > 512) { break; }
                idx += decomposed[i].Text.Length;
            }
            // Mono の LinkLabel はリンクを消した空の文字列の上でマウスが動くと例外を投げるので長さ0のリンクを置く
            if (linkLabel.Text.Length == 0 && linkLabel.Links.Count == 0) { linkLabel.Links.Add(0, 0); }
        }
    }
}
