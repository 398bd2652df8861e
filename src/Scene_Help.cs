/*
 * Shows a paged help screen in Japanese or English. ShowHelp opens page 0 with a return button and
 * a banner ad, and ClickHelp hides the current page and shows the next one. Closing, either
 * through ClickCloseHelp or by paging past the last entry, hides the return button and the ad.
 * mHelpNo is the shared page index, read from whichever list the language check selects.
 */
using UnityEngine;

public class Scene_Help : Singleton<Scene_Help>
{
	public GameObject[]		mHelpList;
	public GameObject[]		mHelpListEnglish;
	public GameObject		mReturnButton;
	
	
	private int				mHelpNo;
	
	
	public void ShowHelp()
	{
		// Always restarts at the first page, so reopening the help never resumes partway through.
		mHelpNo = 0;
		mReturnButton.SetActive( true );
		if( Define.IsEnglishLanguage() )
		{
			mHelpListEnglish[mHelpNo].SetActive(true);
		}
		else
		{
			mHelpList[mHelpNo].SetActive(true);
		}
		
		AdManager.instance.SetBannerPos(AdManager.Pos_X.CENTER, AdManager.Pos_Y.BOTTOM);
		AdManager.instance.ShowAdBanner(true);
		AdManager.instance.SetDirectTap(true, 50, 4, "'vertical'", "'bottom-left'");
}
	
	
	public void ClickCloseHelp()
	{
		if( Define.IsEnglishLanguage() )
		{
			mHelpListEnglish[mHelpNo].SetActive(false);
		}
		else
		{
			mHelpList[mHelpNo].SetActive(false);
		}
		
	    Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK, false);
		mReturnButton.SetActive(false);

		AdManager.instance.SetFelloState( true );
		AdManager.instance.MakeVisible(false);
		AdManager.instance.ShowAdBanner(false);
	}	

	
	public void ClickHelp()
	{
		if( Define.IsEnglishLanguage() )
		{
			mHelpListEnglish[mHelpNo].SetActive(false);
			
			mHelpNo++;
			// With 4 pages, for example, a click on page 3 makes mHelpNo 4, which is past the end,
			// so the help closes with the cancel sound instead of showing a page.
			if( mHelpNo <= mHelpListEnglish.Length - 1 )
			{
				mHelpListEnglish[mHelpNo].SetActive(true);
				Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK, false);

			}
			else
			{				
				Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_CANCEL, false);
				mReturnButton.SetActive(false);

				AdManager.instance.SetFelloState( true );
				AdManager.instance.MakeVisible(false);
				AdManager.instance.ShowAdBanner(false);
			}
		}
		else
		{
			mHelpList[mHelpNo].SetActive(false);
		
			mHelpNo++;
			if( mHelpNo <= mHelpList.Length - 1 )
			{
				mHelpList[mHelpNo].SetActive(true);
			    Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK, false);
			}
			else
			{
				mReturnButton.SetActive(false);
				Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_CANCEL, false);
				
				AdManager.instance.SetFelloState( true );
				AdManager.instance.MakeVisible(false);
				AdManager.instance.ShowAdBanner(false);
			}
		}
	}
	
}
