/*
 * MainMenu subtype that adds nothing; MenuService builds its main menu from it.
 */
using System.Windows;
using System.Windows.Forms;

namespace Framework.Core.Services.MenuService {
    public class ExMainMenu : MainMenu {
        #region public methods

        public ExMainMenu() {

        }
        #endregion
    }
}
