/*
 * Keeps a group of combo boxes, or a group of text boxes, showing the same selection, or the same
 * text and back colour. Each setup call hooks one local handler to every control it is given. That
 * handler copies the changed control's state onto the others in the group. The handler captures
 * the array passed in, so the group is fixed at setup and is never unhooked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelleLin;

public class clsMirror {
    public void setupComboBoxSync(params ComboBox[] comboBoxes) {
        foreach (var comboBox in comboBoxes)
            comboBox.SelectedIndexChanged += comboBox_SelectedIndexChanged;

        void comboBox_SelectedIndexChanged(object sender, EventArgs e) {
            var changedComboBox = sender as ComboBox;
            if (changedComboBox != null) {
                // Update all other ComboBoxes to match
                int selectedIndex = changedComboBox.SelectedIndex;
                // Each other box gets the same index, not the same item, so the boxes should list
                // items in the same order. Each needs at least selectedIndex + 1 items, else
                // setting the index throws; an index of -1 clears the selection in all of them.
                foreach (var otherComboBox in comboBoxes) {
                    if (otherComboBox != changedComboBox) {
                        otherComboBox.SelectedIndexChanged -= comboBox_SelectedIndexChanged; // Temporarily detach
                        otherComboBox.SelectedIndex = selectedIndex;
                        otherComboBox.SelectedIndexChanged += comboBox_SelectedIndexChanged; // Reattach
                    }
                }
            }
        }
    }
    public void setupTextBoxSync(params TextBox[] textBoxes) {
        foreach (var textBox in textBoxes) {
            textBox.TextChanged       += syncTextBox_TextChanged;
            textBox.BackColorChanged  += syncTextBox_TextChanged; // strictly speaking a bit wrong !
        }

        // One handler serves both events, so a change of either the text or the colour copies both
        // values to the other boxes.
        void syncTextBox_TextChanged(object sender, EventArgs e) {
            if (sender is TextBox changedTextBox) {
                // Update all other TextBoxes to match
                string  newText     = changedTextBox.Text;
                Color   newBackColor= changedTextBox.BackColor;
                foreach (var otherTextBox in textBoxes) {
                    if (otherTextBox != changedTextBox) {
                        // Temporarily detach to avoid infinite loop
                        otherTextBox.TextChanged     -= syncTextBox_TextChanged;
                        otherTextBox.BackColorChanged-= syncTextBox_TextChanged; // strictly speaking a bit wrong !
                        otherTextBox.Text = newText;
                        otherTextBox.BackColor = newBackColor;
                        otherTextBox.TextChanged     += syncTextBox_TextChanged; // Reattach
                        otherTextBox.BackColorChanged+= syncTextBox_TextChanged; // strictly speaking a bit wrong !
                    }
                }
            }
        }
    }
}
