/*
 * Holds one tag kind. Text is the tag name matched in the bracket syntax, Description is the label
 * shown to users, and SystemType names the resource bitmap used as its icon. Find looks up a kind
 * by its Text. SetToComboBox fills an owner-drawn combo box whose rows comboBox_DrawItem paints
 * with icon and description. The combo box keeps the array in its Tag, so each row index maps
 * straight back to its SystemDefine.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace me.jp
{
    /// <summary>定義</summary>
    public class SystemDefine : ItemBase
    {
        /// <summary>コンストラクタ</summary>
        public SystemDefine() { }

        /// <summary>コンストラクタ</summary>
        /// <param name="text">文字列</param>
        /// <param name="type">型</param>
        /// <param name="description">説明</param>
        /// <param name="systemType">システムの型</param>
        public SystemDefine(string text, string type, string description, string systemType)
            : base(text, type, description, systemType) { }

        /// <summary>コンストラクタ</summary>
        /// <param name="itemBase">アイテム</param>
        public SystemDefine(ItemBase itemBase) : base(itemBase.Text, itemBase.Type, itemBase.Description, itemBase.SystemType) { }
        
        /// <summary>指定した種類のシステム定義を探す</summary>
        /// <param name="systemDefines">システム定義配列</param>
        /// <param name="type">型</param>
        /// <returns>見つかったシステム定義_見つからない時はnull</returns>
        public static SystemDefine Find(SystemDefine[] systemDefines, string type) {
            // Case-sensitive match on Text; with duplicates the first wins, and null comes back
            // when none matches.
            SystemDefine found = null;
            foreach (SystemDefine sd in systemDefines) {
                if (sd.Text.Equals(type)) { found = sd; break; }
            }
            return found;
        }

        /// <summary>オブジェクトが等しいか</summary>
        /// <param name="obj">調べるオブジェクト</param>
        /// <returns>等しいときはTrue,異なる時はfalse</returns>
        public override bool Equals(object obj) {
            // Stricter than the base: all four fields must match, while the hash uses only Text
            // and Type, which equal objects still share.
            ItemBase item = obj as ItemBase;
            if (item == null) { return false; }
            return Text.Equals(item.Text) && Type.Equals(item.Type) &&
                Description.Equals(item.Description) && SystemType.Equals(item.SystemType);
        }

        /// <summary>ハッシュコードを取得する</summary>
        /// <returns>ハッシュコード</returns>
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>コンボボックスに登録する</summary>
        /// <param name="systemDefines">システム定義配列</param>
        /// <param name="comboBox">コンボボックス</param>
        public static void SetToComboBox(SystemDefine[] systemDefines, ComboBox comboBox) {
            // DropDownList with OwnerDrawFixed means rows are painted only by the DrawItem handler
            // added below.
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.DrawMode = DrawMode.OwnerDrawFixed;
            comboBox.MaxDropDownItems = systemDefines.Length;
            // Each call adds another handler, so a combo box should be set up once.
            comboBox.DrawItem += new DrawItemEventHandler(comboBox_DrawItem);
            // DrawItem indexes this array by row, so Items and Tag must keep the same order and
            // length.
            comboBox.Tag = systemDefines;
            comboBox.Items.Clear();
            foreach (SystemDefine sd in systemDefines) {
                comboBox.Items.Add(sd.Description);
            }
        }

        /// <summary>一行が描画される時</summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private static void comboBox_DrawItem(object sender, DrawItemEventArgs e) {
            // Index is -1 when there is no item to draw, for instance with no selection.
            if (e.Index == -1) { return; }
            ComboBox comboBox = (ComboBox)sender;
            SystemDefine systemDefine=((SystemDefine[])comboBox.Tag)[e.Index];
            string s = systemDefine.Description;
            e.DrawBackground();
            // Centres the text vertically: a 20-pixel row with 14-pixel text gives an offset of 3.
            float yOffset =
                (e.Bounds.Height - e.Graphics.MeasureString(s,
                comboBox.Font).Height) / 2;
            int h = comboBox.ItemHeight;
            // The icon is loaded from resources on each paint, drawn as an h-by-h square and
            // disposed right after.
            Bitmap bmp=(Bitmap)Properties.Resources.ResourceManager.GetObject(systemDefine.SystemType);
            e.Graphics.DrawImage(bmp, e.Bounds.X + comboBox.Margin.Left,
                e.Bounds.Y + (int)yOffset, h, h);
            bmp.Dispose();
            using (Brush brush = new SolidBrush(e.ForeColor)) {
                // Text starts after the left margin, the icon width h, and a second margin.
                e.Graphics.DrawString(s,
                    comboBox.Font,
                    brush,
                    e.Bounds.X + comboBox.Margin.Left + h + comboBox.Margin.Left, e.Bounds.Y + yOffset);
            }
            e.DrawFocusRectangle();
        }
    }
}
