/*
 * Declares PictureForm, a Form subclass with no members of its own.
 */
using System.Windows.Forms;

namespace Garvozo
{
    public class PictureForm : Form
    {
    }
}
