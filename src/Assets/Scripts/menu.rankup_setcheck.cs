/*
 * Shows the promotion (rank-up) panel and sets its entry button, labels and the shared static
 * rankup_count from several comma-separated status strings and position records. rankup_setcheck
 * picks the first cleared or blocked entry, counts the remaining challenge rights, then reads text
 * from the "%&"/"@" records in postion_data. It also advances the rankup_first and
 * menu_switchcount state. EncryptRJ256 is a separate helper that returns Base64 Rijndael
 * ciphertext.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public partial class menu : MonoBehaviour
{
	public string EncryptRJ256(string prm_key, string prm_iv, string prm_text_to_encrypt)
	{
		string s = prm_text_to_encrypt;
		RijndaelManaged rijndaelManaged = new RijndaelManaged();
		// Zero padding fills the UTF-8 plaintext with zero bytes up to a multiple of the 32-byte
		// block, so a 40-byte text becomes 64 bytes of ciphertext.
		rijndaelManaged.Padding = PaddingMode.Zeros;
		rijndaelManaged.Mode = CipherMode.CBC;
		rijndaelManaged.KeySize = 256;
		rijndaelManaged.BlockSize = 256;
		byte[] array = new byte[0];
		byte[] array2 = new byte[0];
		byte[] rgbKey = new byte[0];
		byte[] rgbIV = new byte[0];
		// Key and IV are the raw UTF-8 bytes of the strings, so CreateEncryptor throws unless the
		// key is 16, 24 or 32 bytes and the IV is 32 bytes.
		rgbKey = Encoding.UTF8.GetBytes(prm_key);
		rgbIV = Encoding.UTF8.GetBytes(prm_iv);
		ICryptoTransform transform = rijndaelManaged.CreateEncryptor(rgbKey, rgbIV);
		MemoryStream memoryStream = new MemoryStream();
		CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
		array2 = Encoding.UTF8.GetBytes(s);
		cryptoStream.Write(array2, 0, array2.Length);
		cryptoStream.FlushFinalBlock();
		array = memoryStream.ToArray();
		return Convert.ToBase64String(array);
	}

	private void rankup_setcheck()
	{
		stage_selet_aPalne.SetActive(true);
		baner.SetActive(false);
		event_set.SetActive(false);
		rankup_set.SetActive(true);
		if (rankup_count > 0)
		{
			rankup_entry.GetComponent<Image>().sprite = not_img;
			rankup_entry.GetComponent<Button>().interactable = true;
		}
		else
		{
			rankup_entry.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(menu.assetBundleNewMenu, "promotion_exam_03", "png");
			rankup_entry.GetComponent<Button>().interactable = false;
		}
		int num = 0;
		string[] array = rankup_clear_situation.Split(new char[]
		{
			','
		});
		// Scans left to right and stops at the first "1" or "0". For "2,1,0", index 1 gives
		// rankup_select 2. For "2,0,1", num becomes 2 and selection is cleared. If no "1" or "0"
		// appears, num stays 0 and rankup_select keeps its earlier value.
		for (int i = 0; i < array.Length; i++)
		{
			if (array[i] == "1")
			{
				this.rankup_select = i + 1;
				break;
			}
			if (array[i] == "0")
			{
				num = i + 1;
				this.rankup_select = 0;
				this.rankup_flag = false;
				rankup_entry.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(menu.assetBundleNewMenu, "promotion_exam_03", "png");
				rankup_entry.GetComponent<Button>().interactable = false;
				break;
			}
		}
		// Starts at 2 and drops one per positive entry, so "0,3" leaves 1 right and "1,1,1" leaves
		// -1.
		menu.rankup_count = 2;
		string[] array2 = rankup_challenge_right.Split(new char[]
		{
			','
		});
		for (int j = 0; j < array2.Length; j++)
		{
			if (int.Parse(array2[j]) > 0)
			{
				menu.rankup_count--;
			}
		}
		if (this.rankup_select > 0)
		{
			// rankup_first moves 0→1 with switch count 4 (first entry only) or 2→3 with switch
			// count 14. Any selected entry after the first forces 3.
			if (this.rankup_first == 2)
			{
				this.menu_switchcount = 14;
				this.rankup_first = 3;
			}
			if (this.rankup_select == 1)
			{
				if (this.rankup_first == 0)
				{
					this.rankup_first = 1;
					this.menu_switchcount = 4;
				}
			}
			else
			{
				this.rankup_first = 3;
			}
			string[] separator = new string[]
			{
				"%&"
			};
			// Records are split on "%&" and fields on '@'. Field 1 is the default text, and field
			// 4 replaces it when la_chenge is 1 or 2.
			string[] array3 = this.postion_data.Split(separator, StringSplitOptions.None);
			string[] array4 = array3[this.rankup_select - 1].Split(new char[]
			{
				'@'
			});
			this.rankup_text.GetComponent<Text>().text = string.Empty + array4[1];
			if (start.la_chenge == 1)
			{
				this.rankup_text.GetComponent<Text>().text = string.Empty + array4[4];
			}
			else if (start.la_chenge == 2)
			{
				this.rankup_text.GetComponent<Text>().text = string.Empty + array4[4];
			}
			// player_rank is 1-based into the same records, and 0 leaves the position label
			// untouched.
			if (this.player_rank > 0)
			{
				string[] array5 = array3[this.player_rank - 1].Split(new char[]
				{
					'@'
				});
				this.rankup_setpostion.GetComponent<Text>().text = string.Empty + array5[1];
				if (start.la_chenge == 1)
				{
					this.rankup_setpostion.GetComponent<Text>().text = string.Empty + array5[4];
				}
				else if (start.la_chenge == 2)
				{
					this.rankup_setpostion.GetComponent<Text>().text = string.Empty + array5[4];
				}
			}
			if (start.la_chenge == 1)
			{
				this.rankup_checks.GetComponent<Text>().text = "Today's challenge right：" + menu.rankup_count + string.Empty;
			}
			else if (start.la_chenge == 2)
			{
				this.rankup_checks.GetComponent<Text>().text = "今日的挑戰權：" + menu.rankup_count + string.Empty;
			}
			else
			{
				this.rankup_checks.GetComponent<Text>().text = "本日の挑戦権：" + menu.rankup_count + "回";
			}
			// Entry is enabled only while challenge rights remain.
			if (menu.rankup_count > 0)
			{
				this.rankup_flag = true;
				this.rankup_entry.SetActive(true);
				rankup_entry.GetComponent<Image>().sprite = not_img;
				rankup_entry.GetComponent<Button>().interactable = true;
			}
			else
			{
				this.rankup_flag = false;
				rankup_entry.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(menu.assetBundleNewMenu, "promotion_exam_03", "png");
				rankup_entry.GetComponent<Button>().interactable = false;
			}
		}
		else
		{
			string[] separator2 = new string[]
			{
				"%&"
			};
			string[] array6 = this.postion_data.Split(separator2, StringSplitOptions.None);
			if (this.player_rank > 0)
			{
				string[] array7 = array6[this.player_rank - 1].Split(new char[]
				{
					'@'
				});
				this.rankup_setpostion.GetComponent<Text>().text = string.Empty + array7[1];
				if (start.la_chenge == 1)
				{
					this.rankup_setpostion.GetComponent<Text>().text = string.Empty + array7[4];
				}
				else if (start.la_chenge == 2)
				{
					this.rankup_setpostion.GetComponent<Text>().text = string.Empty + array7[4];
				}
			}
			// num is the 1-based index of the first "0" status. It names the blocked entry, and 0
			// means none was found.
			if (num > 0)
			{
				string[] array8 = array6[num - 1].Split(new char[]
				{
					'@'
				});
				this.rankup_text.GetComponent<Text>().text = string.Empty + array8[1];
				// Here any la_chenge of 1 or more takes field 4, not only 1 or 2.
				if (start.la_chenge >= 1)
				{
					this.rankup_text.GetComponent<Text>().text = array8[4];
				}
			}
			else
			{
				// With no blocked entry the label gets a full-width space.
				this.rankup_text.GetComponent<Text>().text = "　";
			}
			if (start.la_chenge == 1)
			{
				// The unlock stage is num times 50, so num 3 shows stage 150.
				this.rankup_checks.GetComponent<Text>().text = "Open at stage " + num * 50;
			}
			else if (start.la_chenge == 2)
			{
				this.rankup_checks.GetComponent<Text>().text = "關卡" + num * 50 + "已完成";
			}
			else
			{
				this.rankup_checks.GetComponent<Text>().text = "ステージ" + num * 50 + "のクリア";
			}
			// This branch always leaves the entry disabled.
			this.rankup_flag = false;
			rankup_entry.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(menu.assetBundleNewMenu, "promotion_exam_03", "png");
			rankup_entry.GetComponent<Button>().interactable = false;
		}
	}
}
