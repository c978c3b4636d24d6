/*
 * Exercises the phone through clicks: a message arrives within seconds of play, and typing its
 * reply with the letter keys and then sending clears it. Wrong text is kept, and a message left
 * unanswered ends the game when its countdown from 10 runs out.
 */
using System;
using UnityEngine;
using Xunit;

public class PhoneTests : Play
{
    /// <summary>
    /// The sprite names that a shown message may use.
    /// </summary>
    static readonly string[] messages = { "haha", "lol", "omfg", "omg", "omgwtf", "rofl", "srsly", "wat", "yolo" };

    // Opens the phone and types the reply that it asks for.
    static string TypeReply()
    {
        Run("click btnPhone");
        // The label reads "Reploy: " followed by the wanted reply; the reply's letters are then
        // clicked in a single command, one key name per letter.
        string reply = Label("txtReploy").Substring("Reploy: ".Length);
        Run("click " + string.Join(" ", reply.ToCharArray()));
        return reply;
    }

    [Fact]
    public void A_right_reply_clears_the_message_and_the_next_one_comes()
    {
        Run("click btnPlay", "steer 6.25");
        // One frame for the click, one for the steer, plus the frames waited, less one, counts the
        // frames from the game scene's first frame to the frame that showed the message. So an
        // arrival on a whole second divides evenly by 60.
        int frames = 2 + WaitForMessage() - 1;
        Assert.Equal(0, frames % EngineLoop.framesPerSecond);
        Assert.InRange(frames / EngineLoop.framesPerSecond, 5, 14);
        Assert.Equal(1, Count("sound: sms"));
        Assert.Equal("10", Label("txtAnswerTime"));
        Assert.Contains(Phone.imgMessage.spriteName, messages);
        Run("wait 9");
        Assert.Equal("1", Label("txtAnswerTime"));

        string reply = TypeReply();
        Assert.Equal(reply, Label("txtChatText"));
        Run("click btnSend");
        Assert.Equal(1, Count("sound: send"));
        Assert.Equal(string.Empty, Phone.txtReploy.text);
        Assert.Equal(string.Empty, Phone.txtChatText.text);
        Assert.Equal(string.Empty, Label("txtAnswerTime"));
        Assert.Equal("transparent", Phone.imgMessage.spriteName);
        Assert.Null(GameObject.Find("btnPhone"));
        Assert.Null(GameObject.Find("phoneScreen"));

        Assert.InRange(WaitForMessage(), 5 * EngineLoop.framesPerSecond - 1, 14 * EngineLoop.framesPerSecond);
        Assert.Equal(2, Count("sound: sms"));
        Assert.Equal("10", Label("txtAnswerTime"));
        Assert.False(GameController.isGameOver);
    }

    [Fact]
    public void Typing_keeps_a_wrong_reply_takes_letters_off_and_stops_at_14()
    {
        Run("click btnPlay", "steer 6.25");
        WaitForMessage();
        string reply = TypeReply();
        Run("click q", "click btnSend");
        Assert.Equal(reply + "q", Label("txtChatText"));
        Assert.Equal("Reploy: " + reply, Label("txtReploy"));
        Assert.Equal(0, Count("sound: send"));

        // reply.Length + 1 backspaces remove the reply and the extra q; one more on empty text
        // leaves it empty.
        for (int i = 0; i <= reply.Length; i++)
        {
            Run("click btnBackspace");
        }
        Assert.Equal(string.Empty, Label("txtChatText"));
        Run("click btnBackspace");
        Assert.Equal(string.Empty, Label("txtChatText"));

        Run("click q w e r t y u i o p a s d f g h");
        Assert.Equal("qwertyuiopasdf", Label("txtChatText"));
    }

    [Fact]
    public void An_unanswered_message_ends_the_game_when_its_countdown_runs_out()
    {
        Run("click btnPlay", "steer 6.25");
        WaitForMessage();
        Run("wait 1");
        Assert.Equal("9", Label("txtAnswerTime"));

        // Host's Wait stops as soon as the game is over, so not all 15 seconds need to pass.
        Run("wait 15");
        Assert.True(GameController.isGameOver);
        Assert.Equal("Game Over", Label("txtAnswerTime"));
        Assert.Null(GameObject.Find("btnPhone"));
        // Twenty more seconds of frames bring no second message once the game is over.
        for (int frame = 0; frame < 20 * EngineLoop.framesPerSecond; frame++)
        {
            EngineLoop.Frame();
        }
        Assert.Equal(1, Count("sound: sms"));
    }
}
