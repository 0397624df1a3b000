/*
 * Shows swing-device status messages to the player, switching the label text to the string for
 * each stage: address the ball, aiming, swing the club, calculating the shot, or swing failed.
 * Messages fade in through a TweenAlpha. When a stage asks for fading, the FadeSwingMessage
 * coroutine fades the message out after five seconds. SwingTaken and SwingFailed stop that
 * coroutine by name so their message stays up, and DoneCalculating or ClearMessage hide it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class SwingDeviceSwingPanel : BasePanel
{
    public UILabel statusLabel;
    public GameObject waitingGraphic;
    public GameObject Offset;
    public TweenAlpha messageAlpha;


    private void Start()
    {
    }


    public void ClearMessage( bool fadeMessage )
    {
        if( fadeMessage )
        {
            // Fades the message out but leaves the label text and Offset as they are.
            FadeMessage( true, true );
        }
        else
        {
            Offset.SetActive( false ); 
            statusLabel.text = string.Empty;
        }
    }


    public void WaitingToAddress( bool fadeMessage )
    {
        Offset.SetActive( true );     
        statusLabel.text = StringTable.GetString( "swingdevice.addressball" );

        if( fadeMessage )
        {
            FadeMessage( false, true );
            // Started by name so that SwingTaken and SwingFailed can stop it with the string
            // overload of StopCoroutine.
            StartCoroutine( "FadeSwingMessage" );
        }
    }


    public void Aiming( bool fadeMessage )
    {
        Offset.SetActive( true );     
        statusLabel.text = StringTable.GetString( "swingdevice.aiming" );

        if( fadeMessage )
        {
            FadeMessage( false, true );
            StartCoroutine( "FadeSwingMessage" );
        }
    }


    public void WaitingForSwing( bool fadeMessage )
    {
        Offset.SetActive( true );    
        statusLabel.text = StringTable.GetString( "skytrak.swingclub" );
        // Besides the prompt, plays a sound when the swing prompt appears.
        AudioClip clip = TORRIFENResources.Load( "Audio/GUI/TopLevel_Press_SS", typeof( AudioClip ) ) as AudioClip;
		NGUITools.PlaySound( clip, 1f );

        if( fadeMessage )
        {
            FadeMessage( false, true );
            StartCoroutine( "FadeSwingMessage" );
        }
    }


    public IEnumerator FadeSwingMessage()
    {
        yield return new WaitForSeconds( 5f );
        // Without reset, this fade is skipped if the alpha is already 0.
        FadeMessage( true, false );
    }


    public void SwingTaken()
    {
        // Keeps a pending five-second fade from hiding the calculating message.
        StopCoroutine( "FadeSwingMessage" );
        waitingGraphic.SetActive( true );
        Offset.SetActive( true );  
        statusLabel.text = StringTable.GetString( "skytrak.calculateshot" );
        FadeMessage( false, true );
    }


    public void SwingFailed()
    {
        StopCoroutine( "FadeSwingMessage" );
        waitingGraphic.SetActive( false );
        statusLabel.text = StringTable.GetString( "skytrak.unableToSwing" );
        FadeMessage( false, true );
    }


    public void DoneCalculating()
    {
        Offset.SetActive( false ); 
        statusLabel.text = string.Empty;
    }


    public void FadeMessage( bool hide, bool reset = false )
    {
        // Without reset, a fade towards the alpha the tween already holds is skipped; with reset
        // the tween always restarts from its start value.
        if( !reset )
        {
            if( hide && messageAlpha.value == 0 )
            {
                return;
            }
	        else if( !hide && messageAlpha.value == 1 )
	        {
	            return;
	        }
        }

        if( !hide )
        {
            messageAlpha.from = 0f;
            messageAlpha.to = 1f;
        }
        else
        {
            messageAlpha.from = 1f;
            messageAlpha.to = 0f;
        }

        // Rewinds to the from value before playing, so the fade runs from full start to end even
        // when the tween was mid-way.
        messageAlpha.ResetToBeginning();
        messageAlpha.PlayForward();
    }
    
    
    private void OnDestroy()
    {
        DoneCalculating();
    }
}
