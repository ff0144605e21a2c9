/*
 * Fills an existing menu with launch entries for the .bat and .exe files in the utils folder
 * beside the executable. The constructor sets item 0 to open that folder and hides the other
 * items. Each popup rescans the folder, relabels and shows as many existing items as there are
 * files, and records each path in exeSlot at its item index. Clicking an item launches exeSlot at
 * that index through ExecCommand.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace JamaicanInterfaces {
	/// <summary>
	/// らんちゃんのすみか。
	/// らんちゃんとは・・・。
	/// バッチファイル設置所を管理する。
	/// 介抱的な。
	/// </summary>
	public class らんちゃ {
		protected MenuItem rootMenu;
		/// <summary>
		/// Indexed like the menu items: slot 0 is the utils folder and slot i is the file shown on
		/// item i.
		/// </summary>
		protected string[] exeSlot;

		public らんちゃ(MenuItem xrootMenu) {
			string s = Application.ExecutablePath;
			string installPath = Path.GetDirectoryName(s);
			string dir = installPath + @"\utils";
			
			rootMenu = xrootMenu;
			rootMenu.Popup += new EventHandler(OnShowing);


			Menu.MenuItemCollection MenuItems = rootMenu.MenuItems;
			// No items are ever added, so the number of items the caller created limits how many
			// files can appear.
			exeSlot = new string[MenuItems.Count+1];

			exeSlot[0] = dir;

			
			for(int i=0; i<MenuItems.Count; i++){
				MenuItem item = MenuItems[i];
				item.Click += new System.EventHandler(this.Go);

				if(i == 0){
					item.Visible = true;
					item.Text = "ツールフォルダを開く...(&O)";
				}else{
					item.Visible = false;
				}
			}
		}

		protected void Go(object sender, EventArgs e) {
            // 叩かれた奴が正当かどうか
			if(!(sender is Menu)){
				return;
			}

            // タグから場所を切り出す
			MenuItem mi = (MenuItem)sender;
			// The item's position in its parent menu is its slot index. An index outside exeSlot
			// is ignored.
			int index = mi.Index;

			if(index < 0){
				return;
			}

			if(index >= exeSlot.Length){
				return;
			}

		    // ベースをツールフォルダにして、タグの相対パスを足す。
			ExecCommand( exeSlot[index], "Open", true);
			
		}

	
		private void OnShowing(object sender, EventArgs e) {
			//アイテム整理を兼ねるルーチンです。
			try{
				Menu.MenuItemCollection MenuItems = rootMenu.MenuItems;

                // 取りあえず用途不明なアイテムは全部消す
				for(int i=1; i<MenuItems.Count; i++){
					MenuItem item = MenuItems[i];
					item.Visible = false;
				}


                // ディレクトリ初期化と取得
				string s = Application.ExecutablePath;
				string installPath = Path.GetDirectoryName(s);
				string dir = installPath + @"\utils";

				if(!Directory.Exists(dir)){
					Directory.CreateDirectory(dir);
				}

                // バッチがあったらそいつをメニューにりんくする。
				string[] files = Directory.GetFiles(dir, "*.bat");
				// Batch files take items from 1 upward and executables continue the numbering. For
				// example, two .bat files and one .exe use items 1 to 3, with access keys &1 to
				// &3.
				int menuIndex = 1;
				if(files.Length > 0){
					for(int i=0; i<files.Length; i++){
						if(menuIndex >= MenuItems.Count){
							break;
						}

						MenuItem item = MenuItems[menuIndex];

                        // リンク先の名前は拡張子を除いたファイル名
						item.Text = Path.GetFileNameWithoutExtension(files[i]) + "(&" + menuIndex.ToString() + ")";

						exeSlot[menuIndex] = files[i];
                        // メニュー表示
						item.Visible = true;

						menuIndex++;
					}
				}
				
				files = Directory.GetFiles(dir, "*.exe");
				if(files.Length <= 0){
					return;
				}

				for(int i=0; i<files.Length; i++){
					if(menuIndex >= MenuItems.Count){
						break;
					}
						
					MenuItem item = MenuItems[menuIndex];

	                // リンク先の名前は拡張子を除いたファイル名
					string fn = Path.GetFileNameWithoutExtension(files[i]);

					// This executable is skipped without using up a menu item or a number.
					if(fn == "xdoc2txt"){
						continue;
					}

					item.Text = fn + "(&" + menuIndex.ToString() + ")";

					exeSlot[menuIndex] = files[i];
	                // メニュー表示
					item.Visible = true;

					menuIndex++;
				}

				for(int i=menuIndex; i<MenuItems.Count; i++){
					MenuItem item = MenuItems[i];
		            // メニュー表示
					item.Visible = false;
				}
				// An exception anywhere in the scan, such as an unreadable folder, is swallowed
				// and leaves the menu partly updated.
				return;
			}catch(Exception){
			}
		}

		/// <summary>
		/// Launches through the shell, so exec can be a folder, document or program; what the shell
		/// cannot open (Mono's, documents and folders) goes to the desktop's opener, xdg-open. Start
		/// failures are ignored.
		/// </summary>
		public static void ExecCommand(string exec, string verb, bool noWindow) {
			System.Diagnostics.Process p = new System.Diagnostics.Process();
			try{
				Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				p.StartInfo.FileName = ((exec));
				p.StartInfo.Verb = ((verb));
				p.StartInfo.CreateNoWindow = ((noWindow));
				p.StartInfo.UseShellExecute = true;
				p.Start();
				p.Dispose();
			}catch(Exception){
				try{
					// The fallback swaps backslashes for the platform separator and quotes the
					// path, so spaces in it survive.
					System.Diagnostics.Process.Start("xdg-open", "\"" + exec.Replace('\\', Path.DirectorySeparatorChar) + "\"");
				}catch(Exception){
					//何にもしねえってばよ。
				}
			}
		}

	}
}
