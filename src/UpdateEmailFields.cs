/*
 * Copies four strings into the date, title, sender and content Text fields of an email view; each
 * parameter shadows its field, hence the this. qualifiers.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateEmailFields : MonoBehaviour {

    [SerializeField] private Text date;
    [SerializeField] private Text title;
    [SerializeField] private Text sender;
    [SerializeField] private Text content;

    public void SetFields(string date, string title,string sender, string content)
    {
        this.date.text = date;
        this.title.text = title;
        this.sender.text = sender;
        this.content.text = content;
    }
}
