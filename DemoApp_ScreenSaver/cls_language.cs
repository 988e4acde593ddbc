/*
 * Chooses a four-hex-digit language code and fills one cls_lan_string with that language's labels
 * and font sizes. The constructor first reads the STRING_DC_MODE_UPDATE setting. A lowercased
 * value of exactly four characters that appears in its whitelist is used as is; any other value is
 * replaced by the user's default Windows UI language, formatted as hex. my_get_lang_string then
 * writes the matching strings into m_lan_str, and any unmatched code gets the English set. An
 * exception in the constructor's try block also falls back to English. m_lan_str must exist before
 * my_get_lang_string runs, because that method writes into it.
 */
using DemoApp_ScreenSaver;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace DemoApp_ScreenSaver
{
    /// <summary>
    /// Once construction finishes, the chosen language's text is held in m_lan_str; reverse_string
    /// does not touch it.
    /// </summary>
    public class cls_lang
    {
        /// <summary>
        /// Receives the selected language's thirteen strings and three font sizes; properties this
        /// class does not assign keep their defaults.
        /// </summary>
        public cls_lan_string m_lan_str;
        /// <summary>
        /// The constructor sets this to "0400" before it chooses a language and does not update it
        /// afterwards, so it does not reflect the code actually picked.
        /// </summary>
        public string m_lanID;

        /// <summary>
        /// Win32 call that returns the user's UI language identifier; the constructor uses only its
        /// low 16 bits, written as four hex digits.
        /// </summary>
        [DllImport("kernel32.dll ", EntryPoint = "GetUserDefaultUILanguage")]
        public static extern
        int GetUserDefaultUILanguage();

        /// <summary>
        /// Resolves the language code in two stages, first the stored setting and then the
        /// operating system, and then loads the strings for that code.
        /// </summary>
        public cls_lang()
        {
            this.m_lanID = "0400";

            try
            {
                // Created before anything else because every later path, including the catch
                // block, writes into this object through my_get_lang_string.
                this.m_lan_str = new cls_lan_string();

                // Lowercasing lets a stored "040C" or "0C0A" match the lowercase case labels. A
                // null setting throws here and lands in the catch block, which gives English.
                string value = Properties.Settings.Default.STRING_DC_MODE_UPDATE.ToLower();

                // Any length other than four, such as an empty or a five-character setting, skips
                // the whitelist and uses the operating-system language.
                if (value.Length != 4)
                {

                    int langInt = GetUserDefaultUILanguage();
                    // Formats the identifier as eight lowercase hex digits and keeps the last
                    // four. For example, 1033 becomes "00000409" and then "0409", and 3082 becomes
                    // "00000c0a" and then "0c0a", matching the lowercase labels in
                    // my_get_lang_string.
                    string lang = langInt.ToString("x8").Substring(4, 4);

                    // The operating-system code is not checked against the whitelist;
                    // my_get_lang_string sends any code it does not know to the English branch.
                    my_get_lang_string(lang);
                }
                else
                {
                    // Only listed codes from the setting are used directly. 0c04 and 1404 are
                    // handled by my_get_lang_string but are not listed, so a stored "0c04" is
                    // replaced by the operating-system language.
                    switch (value)
                    {
                        // 0400 is also the code the catch block uses; it selects the English set.
                        case "0400":
                        case "0409": //english
                        case "0c09": //australian english
                        case "1009": //canadian english
                        case "0404":
                        case "0804": //china chinese
                        case "0411": //japanese
                        case "0412": //korean 
                        case "0407": //de-DE German - Germany
                        case "040c": //fr-FR French - France
                        case "0410": //it-IT Italian - Italy
                        case "0419": //ru-RU Russian - Russia
                        case "040a": //es-ES Spanish (Traditional Sort) - Spain
                        case "0c0a": //es-ES Spanish (Modern Sort) - Spain
                        case "0416": //pt-BR Portuguese - Brazil
                        case "0816": //pt-PT Portuguese - Portugal
                        case "0813": //nl-BE Dutch - Belgium
                        case "0405": //cs-CZ Czech - Czechoslovakia
                        case "040e": //hu-HU Hungarian - Hungary
                        case "0415": //pl-PL Polish - Poland
                        case "0422": //uk-UA Ukrainian - Ukraine
                            // Passes the stored code unchanged. Several listed codes, such as
                            // 0400, 0409, 0c09 and 1009, all end up in the English branch.
                            my_get_lang_string(value);
                            break;

                        default:
                            // Same conversion as in the length-mismatch path: a four-character but
                            // unlisted setting, such as "0c04" or "abcd", is discarded in favour
                            // of the system language.
                            int langInt = GetUserDefaultUILanguage();
                            string lang = langInt.ToString("x8").Substring(4, 4);
                            my_get_lang_string(lang);
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception thrown in the try block ends here and loads the English set, the
                // same text the default branch gives.
                my_get_lang_string("0400");
            }
        }

        /// <summary>
        /// Every branch writes the same thirteen strings and three font sizes into m_lan_str, so a
        /// later call fully replaces the previous language for those fields.
        /// </summary>
        void my_get_lang_string(string p_ID)
        {
            // Matching is exact and case-sensitive, so "040C" would miss the French case and get
            // English. The constructor's lowercasing prevents that for the stored setting, and the
            // hex formatting already yields lowercase.
            switch (p_ID)
            {
                // The English labels and the default share one section, so any code without its
                // own case, for example "abcd", gets English text and the 16, 46 and 22 font
                // sizes.
                case "0400":
                case "0409":
                case "0c09":
                case "1009":
                default:
                    m_lan_str.STRING_AutoWakeUp = "Auto wake-up";
                    m_lan_str.STRING_SetSleepTime = "Set sleep Time";
                    m_lan_str.STRING_SetSystemTime = "Set Current Time";
                    m_lan_str.STRING_SetWakeUpTime = "Set Wake-up Time";
                    m_lan_str.STRING_SetControlPanel = "Disable Windows Control Panel";
                    m_lan_str.STRING_SetControlPanelDecription = "(If you tick \"Disable Windows Control Panel\", you cannot use any Control Panel functions.)";
                    m_lan_str.STRING_SetUninstallPW = "Uninstall app via password";
                    m_lan_str.STRING_BDone = "Done";
                    m_lan_str.STRING_SetPasswordString = "Password";
                    m_lan_str.STRING_OK = "OK";
                    m_lan_str.STRING_SetDescription = "Now your screen saver is changed to BRIVERIA Screen Saver";
                    m_lan_str.STRING_Tilte2 = "For Service only";
                    m_lan_str.STRING_PasswordNotMatched = "Password doesn't match";

                    // Sizes for the control-panel description, the second title and the password
                    // label. The English, Chinese, Japanese and Korean branches all use 16, 46 and
                    // 22.
                    m_lan_str.FONT_SIZE_SetControlPanelDecription = 16;
                    m_lan_str.FONT_SIZE_Title2 = 46;
                    m_lan_str.FONT_SIZE_SetPasswordString = 22;
                    break;
                // Three codes share the Traditional Chinese set. Only 0404 can come from the
                // stored setting; 0c04 and 1404 reach it only through the operating-system path.
                case "0404":
                case "0c04":
                case "1404":
                    m_lan_str.STRING_AutoWakeUp = "自動喚醒";
                    m_lan_str.STRING_SetSleepTime = "設定睡眠時間";
                    m_lan_str.STRING_SetSystemTime = "設定目前時間";
                    m_lan_str.STRING_SetWakeUpTime = "設定喚醒時間";
                    m_lan_str.STRING_SetControlPanel = "關閉 Windows 控制台";
                    m_lan_str.STRING_SetControlPanelDecription = "(若您勾選「關閉 Windows 控制台」，您將無法使用控制台中的任何功能。)";
                    m_lan_str.STRING_SetUninstallPW = "移除應用程式需要密碼";
                    m_lan_str.STRING_BDone = "完成";
                    m_lan_str.STRING_SetPasswordString = "密碼";
                    m_lan_str.STRING_OK = "確定";
                    m_lan_str.STRING_SetDescription = "現在您的螢幕保護程式已經更改為 BRIVERIA Screen Saver";
                    m_lan_str.STRING_Tilte2 = "僅用於產品服務";
                    m_lan_str.STRING_PasswordNotMatched = "密碼不正確";

                    m_lan_str.FONT_SIZE_SetControlPanelDecription = 16;
                    m_lan_str.FONT_SIZE_Title2 = 46;
                    m_lan_str.FONT_SIZE_SetPasswordString = 22;
                    break;
                // Only 0804 selects the Simplified Chinese set; its font sizes equal the English
                // ones.
                case "0804":
                    m_lan_str.STRING_AutoWakeUp = "自动唤醒";
                    m_lan_str.STRING_SetSleepTime = "设置睡眠时间";
                    m_lan_str.STRING_SetSystemTime = "设置当前时间";
                    m_lan_str.STRING_SetWakeUpTime = "设置唤醒时间";
                    m_lan_str.STRING_SetControlPanel = "关闭 Windows 控制面板";
                    m_lan_str.STRING_SetControlPanelDecription = "(若您勾选“关闭 Windows 控制面板”，您将无法使用控制面板的任何功能)";
                    m_lan_str.STRING_SetUninstallPW = "卸载应用程序需要密码";
                    m_lan_str.STRING_BDone = "完成";
                    m_lan_str.STRING_SetPasswordString = "密码";
                    m_lan_str.STRING_OK = "确定";

                    m_lan_str.STRING_SetDescription = "现在您的屏保程序已经更换为 BRIVERIA Screen Saver";
                    m_lan_str.STRING_Tilte2 = "仅用于产品服务";
                    m_lan_str.STRING_PasswordNotMatched = "密码不正确";

                    m_lan_str.FONT_SIZE_SetControlPanelDecription = 16;
                    m_lan_str.FONT_SIZE_Title2 = 46;
                    m_lan_str.FONT_SIZE_SetPasswordString = 22;
                    break;
                // Japanese set for 0411, again with the 16, 46 and 22 sizes.
                case "0411":
                    m_lan_str.STRING_AutoWakeUp = "オートウェイクアップ";
                    m_lan_str.STRING_SetSleepTime = "スリープ時間を設定";
                    m_lan_str.STRING_SetSystemTime = "現在の時間を設定";
                    m_lan_str.STRING_SetWakeUpTime = "ウェイクアップ時間を設定";
                    m_lan_str.STRING_SetControlPanel = "Windows コントロールパネルを無効にする";
                    m_lan_str.STRING_SetControlPanelDecription = "(「Windows コントロールパネルを無効にする」を選択した場合、コントロールパネルの各機能は利用できなくなります。)";
                    m_lan_str.STRING_SetUninstallPW = "パスワードでASUSスクリーンセーバーをアンインストールする";
                    m_lan_str.STRING_BDone = "完了";
                    m_lan_str.STRING_SetPasswordString = "パスワード";
                    m_lan_str.STRING_OK = "OK";
                    m_lan_str.STRING_SetDescription = "スクリーンセーバーはASUSスクリーンセーバーに変更されました。";
                    m_lan_str.STRING_Tilte2 = "メンテナンス専用";
                    m_lan_str.STRING_PasswordNotMatched = "パスワードが正しくありません";

                    m_lan_str.FONT_SIZE_SetControlPanelDecription = 16;
                    m_lan_str.FONT_SIZE_Title2 = 46;
                    m_lan_str.FONT_SIZE_SetPasswordString = 22;
                    break;
                // Korean set for 0412. Its description string keeps the English option name
                // alongside the translation.
                case "0412":
                    m_lan_str.STRING_AutoWakeUp = "자동 대기모드 해제";
                    m_lan_str.STRING_SetSleepTime = "대기모드 시간 설정";
                    m_lan_str.STRING_SetSystemTime = "현재 시간 설정";
                    m_lan_str.STRING_SetWakeUpTime = "대기모드 해제 시간 설정";
                    m_lan_str.STRING_SetControlPanel = "Windows 제어판 비활성화";
                    m_lan_str.STRING_SetControlPanelDecription = "(\"Disable Windows Control Panel (Windows 제어판 비활성화)\"을 선택하면 제어판 기능을 사용할 수 없습니다.)";
                    m_lan_str.STRING_SetUninstallPW = "비밀번호를 이용한 앱 설치제거";
                    m_lan_str.STRING_BDone = "완료";
                    m_lan_str.STRING_SetPasswordString = "비밀번호";
                    m_lan_str.STRING_OK = "확인";
                    m_lan_str.STRING_SetDescription = "화면 보호기가 BRIVERIA 화면 보호기로 변경되었습니다.";
                    m_lan_str.STRING_Tilte2 = "서비스 전용";
                    m_lan_str.STRING_PasswordNotMatched = "비밀번호가 틀립니다.";

                    m_lan_str.FONT_SIZE_SetControlPanelDecription = 16;
                    m_lan_str.FONT_SIZE_Title2 = 46;
                    m_lan_str.FONT_SIZE_SetPasswordString = 22;
                    break;
                // German set for 0407, the first branch that lowers the sizes.
                case "0407":
                    m_lan_str.STRING_AutoWakeUp = "Auto Aufwachen";
                    m_lan_str.STRING_SetSleepTime = "Ausschaltzeit einstellen";
                    m_lan_str.STRING_SetSystemTime = "Aktuelle Zeit einstellen";
                    m_lan_str.STRING_SetWakeUpTime = "Aufwachzeit einstellen";
                    m_lan_str.STRING_SetControlPanel = "Windows Systemsteuerung deaktivieren";
                    m_lan_str.STRING_SetControlPanelDecription = "(Wenn Sie \"Windows Systemsteuerung deaktivieren\" ankreuzen, können Sie keine Funktionen der Windows Systemsteuerung verwenden.)";
                    m_lan_str.STRING_SetUninstallPW = "App per Kennwort deinstallieren";
                    m_lan_str.STRING_BDone = "Fertig";
                    m_lan_str.STRING_SetPasswordString = "Passwort";
                    m_lan_str.STRING_OK = "OK";

                    m_lan_str.STRING_SetDescription = "Ihr Bildschirmschoner wurde jetzt zu BRIVERIA Screen Saver geändert";
                    m_lan_str.STRING_Tilte2 = "Nur für Service";
                    m_lan_str.STRING_PasswordNotMatched = "Passwort stimmt nicht überein";

                    // German sizes: description 14 instead of 16, second title 36 instead of 46,
                    // password label 18 instead of 22.
                    m_lan_str.FONT_SIZE_SetControlPanelDecription = 14;
                    m_lan_str.FONT_SIZE_Title2 = 36;
                    m_lan_str.FONT_SIZE_SetPasswordString = 18;
                    break;
                // French set for 040c; the lowercase "c" in the label relies on the lowercasing or
                // hex formatting done by the constructor.
                case "040c":
                    m_lan_str.STRING_AutoWakeUp = "Réveil automatique";
                    m_lan_str.STRING_SetSleepTime = "Mise en veille";
                    m_lan_str.STRING_SetSystemTime = "Date / Heure actuelle";
                    m_lan_str.STRING_SetWakeUpTime = "Sortie de veille";
                    m_lan_str.STRING_SetControlPanel = "Désactiver le Panneau de configuration de Windows® ";
                    m_lan_str.STRING_SetControlPanelDecription = "(Si vous cochez l'option \"Désactiver le Panneau de configuration de Windows®\", les fonctions du Panneau de configuration ne seront plus disponibles.)";
                    m_lan_str.STRING_SetUninstallPW = "Activer la désinstallation via mot de passe";
                    m_lan_str.STRING_BDone = "Terminé";
                    m_lan_str.STRING_SetPasswordString = "Mot de passe";
                    m_lan_str.STRING_OK = "OK";

                    m_lan_str.STRING_SetDescription = "Vous utilisez maintenant l'économiseur d'écran BRIVERIA";
                    m_lan_str.STRING_Tilte2 = "Uniquement pour les produits et services";
                    m_lan_str.STRING_PasswordNotMatched = "Le mot de passe est incorrect";

                    m_lan_str.FONT_SIZE_SetControlPanelDecription = 14;
                    // French, Italian and Polish use 32 for the second title, four points below
                    // the 36 used by the other European branches.
                    m_lan_str.FONT_SIZE_Title2 = 32;
                    m_lan_str.FONT_SIZE_SetPasswordString = 18;
                    break;
                // Italian set for 0410, using the 14, 32 and 18 sizes it shares with French and
                // Polish.
                case "0410":
                    m_lan_str.STRING_AutoWakeUp = "Risveglio automatico";
                    m_lan_str.STRING_SetSleepTime = "Imposta ora sospensione";
                    m_lan_str.STRING_SetSystemTime = "Imposta ora corrente";
                    m_lan_str.STRING_SetWakeUpTime = "Imposta ora risveglio";
                    m_lan_str.STRING_SetControlPanel = "Disabilita pannello di controllo di Windows";
                    m_lan_str.STRING_SetControlPanelDecription = "(Se selezionate la voce \"Disabilita pannello di controllo di Windows\" non potrete usare le funzioni del pannello di controllo.)";
                    m_lan_str.STRING_SetUninstallPW = "Disinstalla app tramite password";
                    m_lan_str.STRING_BDone = "Fatto";
                    m_lan_str.STRING_SetPasswordString = "Password";
                    m_lan_str.STRING_OK = "OK";

                    m_lan_str.STRING_SetDescription = "Avete impostato correttamente lo screen saver BRIVERIA";
                    m_lan_str.STRING_Tilte2 = "Solo per assistenza";
                    m_lan_str.STRING_PasswordNotMatched = "Password non corretta";

                    m_lan_str.FONT_SIZE_SetControlPanelDecription = 14;
                    m_lan_str.FONT_SIZE_Title2 = 32;
                    m_lan_str.FONT_SIZE_SetPasswordString = 18;
                    break;
                // Russian set for 0419, with sizes 14, 36 and 18.
                case "0419":
                    m_lan_str.STRING_AutoWakeUp = "Авто пробуждение";
                    m_lan_str.STRING_SetSleepTime = "Установить время сна";
                    m_lan_str.STRING_SetSystemTime = "Установить текущее время";
                    m_lan_str.STRING_SetWakeUpTime = "Установить время пробуждения";
                    m_lan_str.STRING_SetControlPanel = "Отключить панель управления Windows";
                    m_lan_str.STRING_SetControlPanelDecription = "(При установке флажка \"Отключить панель управления Windows\" вы не сможете использовать  функции панели управления.)";
                    m_lan_str.STRING_SetUninstallPW = "Удалить приложение, используя пароль";
                    m_lan_str.STRING_BDone = "Готово";
                    m_lan_str.STRING_SetPasswordString = "Пароль";
                    m_lan_str.STRING_OK = "OK";

                    m_lan_str.STRING_SetDescription = "Теперь ваша заставка изменится на BRIVERIA Screen Saver";
                    m_lan_str.STRING_Tilte2 = "Только для обслуживания";
                    m_lan_str.STRING_PasswordNotMatched = "Пароль не соответствует";

                    m_lan_str.FONT_SIZE_SetControlPanelDecription = 14;
                    m_lan_str.FONT_SIZE_Title2 = 36;
                    m_lan_str.FONT_SIZE_SetPasswordString = 18;
                    break;
                // Both Spanish sort orders, 040a and 0c0a, share one set, so the stored setting
                // may hold either code.
                case "040a":
                case "0c0a":
                    m_lan_str.STRING_AutoWakeUp = "Reactivación automática";
                    m_lan_str.STRING_SetSleepTime = "Establecer tiempo de suspensión";
                    m_lan_str.STRING_SetSystemTime = "Establecer hora actual";
                    m_lan_str.STRING_SetWakeUpTime = "Establecer tiempo de reactivación";
                    m_lan_str.STRING_SetControlPanel = "Deshabilitar Panel de control de Windows";
                    m_lan_str.STRING_SetControlPanelDecription = "(Si activa la opción \"Deshabilitar Panel de control de Windows\", no podrá utilizar ninguna de las funciones del Panel de control.)";
                    m_lan_str.STRING_SetUninstallPW = "Desinstalar aplicación mediante contraseña";
                    m_lan_str.STRING_BDone = "Hecho";
                    m_lan_str.STRING_SetPasswordString = "Contraseña";
                    m_lan_str.STRING_OK = "Aceptar";

                    m_lan_str.STRING_SetDescription = "Ahora su protector de pantalla ha cambiado a BRIVERIA Screen Saver";
                    m_lan_str.STRING_Tilte2 = "Solo para servicio";
                    m_lan_str.STRING_PasswordNotMatched = "La contraseña no coincide.";

                    m_lan_str.FONT_SIZE_SetControlPanelDecription = 14;
                    m_lan_str.FONT_SIZE_Title2 = 36;
                    m_lan_str.FONT_SIZE_SetPasswordString = 18;
                    break;
                // 0816 gets its own wording, separate from the 0416 branch further down; each code
                // selects only its own case.
                case "0816":
                    m_lan_str.STRING_AutoWakeUp = "Activar automaticamente";
                    m_lan_str.STRING_SetSleepTime = "Definir hora de suspensão";
                    m_lan_str.STRING_SetSystemTime = "Definir hora atual";
                    m_lan_str.STRING_SetWakeUpTime = "Definir hora de ativação";
                    m_lan_str.STRING_SetControlPanel = "Desativar o Painel de Controlo do Windows";
                    m_lan_str.STRING_SetControlPanelDecription = "(Se marcar a opção \"Disable Windows Control Panel\" (Desativar o Painel de Controlo do Windows), não poderá utilizar as funções do Painel de Controlo.)";
                    m_lan_str.STRING_SetUninstallPW = "Desinstalar aplicação através de palavra-passe";
                    m_lan_str.STRING_BDone = "Concluído";
                    m_lan_str.STRING_SetPasswordString = "Palavra-passe";
                    m_lan_str.STRING_OK = "OK";

                    m_lan_str.STRING_SetDescription = "A proteção de ecrã foi alterada para a Proteção de Ecrã da BRIVERIA";
                    m_lan_str.STRING_Tilte2 = "Apenas para assistência técnica";
                    m_lan_str.STRING_PasswordNotMatched = "A palavra-passe não coincide";

                    m_lan_str.FONT_SIZE_SetControlPanelDecription = 14;
                    m_lan_str.FONT_SIZE_Title2 = 36;
                    m_lan_str.FONT_SIZE_SetPasswordString = 18;
                    break;
                // Only 0813 reaches these Dutch strings; a code that is not listed here falls to
                // the English default.
                case "0813":
                    m_lan_str.STRING_AutoWakeUp = "Automatisch activeren";
                    m_lan_str.STRING_SetSleepTime = "Slaaptijd instellen";
                    m_lan_str.STRING_SetSystemTime = "Huidige tijd instellen";
                    m_lan_str.STRING_SetWakeUpTime = "Activeringstijd instellen";
                    m_lan_str.STRING_SetControlPanel = "Windows Configuratiescherm uitschakelen";
                    m_lan_str.STRING_SetControlPanelDecription = "(Als u op “Windows Configuratiescherm uitschakelen” tikt, kunt u geen enkele functie van het Configuratiescherm gebruiken.)";
                    m_lan_str.STRING_SetUninstallPW = "De app verwijderen via een wachtwoord";
                    m_lan_str.STRING_BDone = "Gereed";
                    m_lan_str.STRING_SetPasswordString = "Wachtwoord";
                    m_lan_str.STRING_OK = "OK";

                    m_lan_str.STRING_SetDescription = "Uw schermbeveiliging is nu gewijzigd naar de BRIVERIA-schermbeveiliging";
                    m_lan_str.STRING_Tilte2 = "Allen voor onderhoud";
                    m_lan_str.STRING_PasswordNotMatched = "Het wachtwoord komt niet overeen";

                    m_lan_str.FONT_SIZE_SetControlPanelDecription = 14;
                    m_lan_str.FONT_SIZE_Title2 = 36;
                    m_lan_str.FONT_SIZE_SetPasswordString = 18;
                    break;
                // Czech set for 0405, with sizes 14, 36 and 18.
                case "0405":
                    m_lan_str.STRING_AutoWakeUp = "Auto buzení";
                    m_lan_str.STRING_SetSleepTime = "Nastavit čas spánku";
                    m_lan_str.STRING_SetSystemTime = "Nastavit přesný čas";
                    m_lan_str.STRING_SetWakeUpTime = "Nastavit čas buzení";
                    m_lan_str.STRING_SetControlPanel = "Deaktivovat Ovládací panely Windows";
                    m_lan_str.STRING_SetControlPanelDecription = "(Po zaškrtnutí volby „Deaktivovat Ovládací panely Windows“ nelze používat žádné funkce Ovládacích panelů.)";
                    m_lan_str.STRING_SetUninstallPW = "Odinstalování aplikace pomocí hesla";
                    m_lan_str.STRING_BDone = "Hotovo";
                    m_lan_str.STRING_SetPasswordString = "Heslo";
                    m_lan_str.STRING_OK = "OK";

                    m_lan_str.STRING_SetDescription = "Nyní byl váš spořič obrazovky změněn na spořič obrazovky BRIVERIA";
                    m_lan_str.STRING_Tilte2 = "Pouze pro servis";
                    m_lan_str.STRING_PasswordNotMatched = "Heslo se neshoduje";

                    m_lan_str.FONT_SIZE_SetControlPanelDecription = 14;
                    m_lan_str.FONT_SIZE_Title2 = 36;
                    m_lan_str.FONT_SIZE_SetPasswordString = 18;
                    break;
                // Polish set for 0415, using the smaller 32-point second title, like French and
                // Italian.
                case "0415":
                    m_lan_str.STRING_AutoWakeUp = "Automatyczne wznawianie działania";
                    m_lan_str.STRING_SetSleepTime = "Ustaw godzinę uśpienia";
                    m_lan_str.STRING_SetSystemTime = "Ustaw bieżącą godzinę";
                    m_lan_str.STRING_SetWakeUpTime = "Ustaw godzinę wznowienia działania";
                    m_lan_str.STRING_SetControlPanel = "Wyłącz Panel sterowania systemu Windows";
                    m_lan_str.STRING_SetControlPanelDecription = "(Po zaznaczeniu pola wyboru „Wyłącz Panel sterowania systemu Windows” nie będzie można korzystać z funkcji Panelu sterowania.)";
                    m_lan_str.STRING_SetUninstallPW = "Odinstaluj aplikację za pomocą hasła";
                    m_lan_str.STRING_BDone = "Gotowe";
                    m_lan_str.STRING_SetPasswordString = "Hasło";
                    m_lan_str.STRING_OK = "OK";

                    m_lan_str.STRING_SetDescription = "Wygaszacz ekranu został zmieniony na BRIVERIA Screen Saver";
                    m_lan_str.STRING_Tilte2 = "Tylko do czynności serwisowych";
                    m_lan_str.STRING_PasswordNotMatched = "Hasła nie są zgodne";

                    m_lan_str.FONT_SIZE_SetControlPanelDecription = 14;
                    m_lan_str.FONT_SIZE_Title2 = 32;
                    m_lan_str.FONT_SIZE_SetPasswordString = 18;
                    break;
                // Ukrainian set for 0422, with sizes 14, 36 and 18.
                case "0422":
                    m_lan_str.STRING_AutoWakeUp = "Автопробудження";
                    m_lan_str.STRING_SetSleepTime = "Встановити час в очікуванні";
                    m_lan_str.STRING_SetSystemTime = "Встановити поточний час";
                    m_lan_str.STRING_SetWakeUpTime = "Встановити час пробудження";
                    m_lan_str.STRING_SetControlPanel = "Вимкнути контрольну панель Windows";
                    m_lan_str.STRING_SetControlPanelDecription = "(Якщо відмітити Disable Windows Control Panel (Вимкнути контрольну панель Windows), неможливо користуватися жодними функціями контрольної панелі.)";
                    m_lan_str.STRING_SetUninstallPW = "Uninstall app via password";
                    m_lan_str.STRING_BDone = "Виконано";
                    m_lan_str.STRING_SetPasswordString = "Пароль";
                    m_lan_str.STRING_OK = "ОК";
                    m_lan_str.STRING_SetDescription = "Тепер вашу екранну заставку змінено на екранну заставку BRIVERIA";
                    m_lan_str.STRING_Tilte2 = "Лише для Послуг";
                    m_lan_str.STRING_PasswordNotMatched = "Пароль не підходить";
                    m_lan_str.FONT_SIZE_SetControlPanelDecription = 14;
                    m_lan_str.FONT_SIZE_Title2 = 36;
                    m_lan_str.FONT_SIZE_SetPasswordString = 18;
                    break;
                // 0416 comes after 0422 in the switch, but cases match by value, so this set is
                // chosen for 0416 regardless of where it appears.
                case "0416":
                    m_lan_str.STRING_AutoWakeUp = "Auto despertar";
                    m_lan_str.STRING_SetSleepTime = "Definir Hora de dormir";
                    m_lan_str.STRING_SetSystemTime = "Definir Hora Atual";
                    m_lan_str.STRING_SetWakeUpTime = "Definir Hora de Despertar";
                    m_lan_str.STRING_SetControlPanel = "Desabilitar Painel de Controle do Windows";
                    m_lan_str.STRING_SetControlPanelDecription = "(Caso você marcar a opção \"Desabilitar Painel de Controle do Windows\", você não pode usar nenhuma das funções do Painel de Controle.)";
                    m_lan_str.STRING_SetUninstallPW = "Desistalar aplicativo por senha";
                    m_lan_str.STRING_BDone = "Feito";
                    m_lan_str.STRING_SetPasswordString = "Senha";
                    m_lan_str.STRING_OK = "OK";

                    m_lan_str.STRING_SetDescription = "Agora, o seu protetor de tela é alterado para Protetor de Tela BRIVERIA";
                    m_lan_str.STRING_Tilte2 = "Apenas para Serviço";
                    m_lan_str.STRING_PasswordNotMatched = "Senha não corresponde";

                    m_lan_str.FONT_SIZE_SetControlPanelDecription = 14;
                    m_lan_str.FONT_SIZE_Title2 = 36;
                    m_lan_str.FONT_SIZE_SetPasswordString = 18;
                    break;
            }
        }

        /// <summary>
        /// Returns the characters of input in reverse order; for example, "abc" becomes "cba".
        /// </summary>
        private string reverse_string(string input)
        {
            // Null and empty input both return an empty string rather than throwing.
            if (string.IsNullOrEmpty(input))
            {
                return string.Empty;
            }

            // Works on a new char array, so the caller's string is left as it was.
            char[] output = input.ToCharArray();

            // Reverse
            Array.Reverse(output);

            // Return
            return new string(output);
        }
    }

    /// <summary>
    /// Plain holder of display strings and font sizes. Each member is an auto-property, so it
    /// starts as null, 0 or false until assigned.
    /// </summary>
    public class cls_lan_string
    {
        /// <summary>
        /// This property, together with twelve other strings and three FONT_SIZE properties, is
        /// assigned in every branch of my_get_lang_string.
        /// </summary>
        public string STRING_AutoWakeUp { get; set; }
        /// <summary>
        /// cls_lang does not assign this property; the current-time label text is written to
        /// STRING_SetSystemTime instead.
        /// </summary>
        public string STRING_SetCurrentTime { get; set; }
        public string STRING_SetSleepTime { get; set; }
        public string STRING_SetSystemTime { get; set; }
        public string STRING_SetWakeUpTime { get; set; }
        public string STRING_SetControlPanel { get; set; }
        public string STRING_SetControlPanelDecription { get; set; }
        /// <summary>
        /// Font sizes are doubles; my_get_lang_string assigns 14, 16, 18, 22, 32, 36 or 46
        /// depending on the language.
        /// </summary>
        public double FONT_SIZE_SetControlPanelDecription { get; set; }
        public string STRING_SetUninstallPW { get; set; }
        public string STRING_BDone { get; set; }
        public string STRING_SetPasswordString { get; set; }
        public double FONT_SIZE_SetPasswordString { get; set; }
        public string STRING_OK { get; set; }
        public string STRING_SetDescription { get; set; }
        public string STRING_Tilte2 { get; set; }
        public double FONT_SIZE_Title2 { get; set; }
        public string STRING_PasswordNotMatched { get; set; }
        /// <summary>
        /// my_get_lang_string does not set this, so it stays 0 unless other code assigns it.
        /// </summary>
        public double FONT_SIZE_PasswordNotMatched { get; set; }
        /// <summary>
        /// cls_lang does not fill the tray, toast, notification or data-unavailable strings from
        /// here down, so they stay null unless other code sets them.
        /// </summary>
        public string TrayICON_Open { get; set; }
        public string TrayICON_Exit { get; set; }
        
        public string DataNotAvailable { get; set; }
        public string ToastAdminMust { get; set; }
        public string ToastConfigNotFound { get; set; }

        public string ACModeNotify { get; set; }
        public string DgpuNotify { get; set; }

        /// <summary>
        /// These are flags rather than text; cls_lang sets neither, so both start as false.
        /// </summary>
        public bool NotifyStringTooLong { get; set; }
        public bool NotifyStringHorizontalRight { get; set; }

    }
}
