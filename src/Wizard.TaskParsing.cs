/*
 * Reads a task saved as text and finds its fields by splitting the text around patterns returned
 * by ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f. For one of two
 * recognised type values it only fills the ref strings. For the other it builds an Aspose MapiTask
 * and stores it at a chosen position in the shared arrTempMsgs list. Subject and dates pass in and
 * out through ref parameters, so a caller's values survive wherever the file lacks a field. The
 * four Add…Item methods each put one record into the shared lvItems list view, calling themselves
 * again through Invoke when they run off the UI thread. Every exception in these methods is caught
 * and dropped.
 */
using A;
using Aspose.Email.Mapi;
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace QuadeRio
{
    public partial class Wizard : Form
    {
        /// <summary>
        /// Returns 8 when the value after the first marker equals the 18026 string; in that case it
        /// has only filled the ref strings. Returns 15 when that value equals the 18066 string,
        /// after building a task and handing it to arrTempMsgs at position index. Returns 0 for a
        /// missing file, a marker or separator that is not found, any other type value, or any
        /// exception. A ref string whose field is not found keeps the value the caller passed in.
        /// </summary>
        private int ParseTaskFile(string filePath, ref string subject, ref string startDate, ref string dueDate, int index)
        {
            try
            {
                if (File.Exists(filePath))
                {
                    // The whole file is read at once and decoded as UTF-8, so all later offsets
                    // and lengths count characters of the decoded text, not file bytes.
                    byte[] bytes = File.ReadAllBytes(filePath);
                    string text = Encoding.UTF8.GetString(bytes);
                    // Regex.Split treats the returned string as a regular expression, not literal
                    // text. parts[1] is everything between its first and second match, or
                    // everything to the end when it matches once.
                    string[] parts = Regex.Split(text, ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18011));
                    if (parts.Length > 1)
                    {
                        string section = parts[1];
                        // These two splits keep the text between the first 18020 match and the
                        // next 18020 or 18023 match. For a section shaped A S v T B, where S and T
                        // are those matches, parts[0] below ends up as v.
                        parts = Regex.Split(section, ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18020));
                        if (parts.Length > 1)
                        {
                            string value = parts[1];
                            parts = Regex.Split(value, ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18023));
                            // Regex.Split returns at least one element, which is the whole input
                            // when nothing matches, so parts[0] exists here even when no
                            // terminator follows.
                            if (parts.Length > 0)
                            {
                                // The type value picks the branch by exact, case-sensitive
                                // comparison. Surrounding spaces or quotes match neither branch,
                                // and the method then falls through to return 0.
                                if (parts[0] == ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18026))
                                {
                                    string key = string.Empty;
                                    // Each pass picks one of three keys and searches the whole
                                    // file text, not section, so the order of fields in the file
                                    // does not matter. Pass 0 fills subject, pass 1 fills
                                    // startDate and pass 2 fills dueDate.
                                    for (int field = 0; field < 3; field++)
                                    {
                                        if (field == 0)
                                        {
                                            key = ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18029);
                                        }
                                        else if (field == 1)
                                        {
                                            key = ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18044);
                                        }
                                        else if (field == 2)
                                        {
                                            key = ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18053);
                                        }
                                        // Only the first match of the key counts, because parts[1]
                                        // is taken. Like the other patterns, the key is used as a
                                        // regular expression.
                                        parts = Regex.Split(text, key);
                                        if (parts.Length > 1)
                                        {
                                            section = parts[1];
                                            parts = Regex.Split(section, ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18020));
                                            if (parts.Length > 1)
                                            {
                                                string fieldText = parts[1];
                                                parts = Regex.Split(fieldText, ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18023));
                                                if (parts.Length > 0)
                                                {
                                                    string fieldValue = parts[0];
                                                    // A value wrapped in double quotes loses both of
                                                    // them, so a quoted Report becomes Report, while a
                                                    // value quoted on one side only is kept as it is. A
                                                    // value that is a single double-quote character
                                                    // passes both tests and becomes empty after the
                                                    // first Remove. The second Remove, at index -1, then
                                                    // throws, and the method returns 0.
                                                    if (fieldValue.StartsWith("\""))
                                                    {
                                                        if (fieldValue[fieldValue.Length - 1] == '"')
                                                        {
                                                            fieldValue = fieldValue.Remove(0, 1);
                                                            fieldValue = fieldValue.Remove(fieldValue.Length - 1, 1);
                                                        }
                                                    }
                                                    // A key that is not found leaves its ref string
                                                    // untouched, so the caller's earlier value stands.
                                                    if (field == 0)
                                                    {
                                                        subject = fieldValue;
                                                    }
                                                    else if (field == 1)
                                                    {
                                                        startDate = fieldValue;
                                                    }
                                                    else if (field == 2)
                                                    {
                                                        dueDate = fieldValue;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // This path adds nothing to arrTempMsgs; the caller receives
                                    // the fields only through the ref strings.
                                    return 8;
                                }
                                else if (parts[0] == ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18066))
                                {
                                    string key = string.Empty;
                                    // The single pass repeats the extraction of the three-field
                                    // branch to read only subject. In this branch the dates come
                                    // from fixed offsets instead.
                                    for (int field = 0; field < 1; field++)
                                    {
                                        if (field == 0)
                                        {
                                            key = ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18029);
                                        }
                                        parts = Regex.Split(text, key);
                                        if (parts.Length > 1)
                                        {
                                            section = parts[1];
                                            parts = Regex.Split(section, ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18020));
                                            if (parts.Length > 1)
                                            {
                                                string fieldText = parts[1];
                                                parts = Regex.Split(fieldText, ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18023));
                                                if (parts.Length > 0)
                                                {
                                                    string fieldValue = parts[0];
                                                    if (fieldValue.StartsWith("\""))
                                                    {
                                                        if (fieldValue[fieldValue.Length - 1] == '"')
                                                        {
                                                            fieldValue = fieldValue.Remove(0, 1);
                                                            fieldValue = fieldValue.Remove(fieldValue.Length - 1, 1);
                                                        }
                                                    }
                                                    if (field == 0)
                                                    {
                                                        subject = fieldValue;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // The start date is the 8 characters that begin 16 characters
                                    // after the first match of this string; a match at position
                                    // 100 yields characters 116 to 123. IndexOf with a string
                                    // argument compares using the current culture. If fewer than
                                    // 24 characters follow the start of the match, Substring
                                    // throws and the method returns 0.
                                    int position = text.IndexOf(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18094), 0);
                                    if (position != -1)
                                    {
                                        startDate = text.Substring(position + 16, 8);
                                    }
                                    // The due date uses the same offset and length for its own
                                    // search string. When either search string is absent, the ref
                                    // value from the caller is kept.
                                    position = text.IndexOf(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18127), 0);
                                    if (position != -1)
                                    {
                                        dueDate = text.Substring(position + 16, 8);
                                    }
                                    // The text after the first match of 18160 holds the
                                    // length-prefixed tokens read below. Without that match, the
                                    // else branch builds a task from the dates alone.
                                    parts = Regex.Split(text, ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18160));
                                    if (parts.Length > 1)
                                    {
                                        // Each found flag makes the first qualifying token of its
                                        // kind win, and later tokens with the same prefix are
                                        // ignored. The alt values are only fallbacks, used where
                                        // the ref strings are still empty.
                                        bool bodyFound = false;
                                        bool subjectFound = false;
                                        bool startFound = false;
                                        bool dueFound = false;
                                        bool extraFound = false;
                                        bool statusFound = false;
                                        string body = string.Empty;
                                        string altSubject = string.Empty;
                                        string altStart = string.Empty;
                                        string altDue = string.Empty;
                                        string status = string.Empty;
                                        section = parts[1];
                                        // section is reassigned here, and the direct body read
                                        // below searches this string, so it must stay the text
                                        // after the 18160 match. The loop starts at index 1, which
                                        // skips the text before the first separator.
                                        parts = Regex.Split(section, ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18020));
                                        for (int i = 1; i < parts.Length; i++)
                                        {
                                            // A failure on one token drops only that token, and
                                            // the loop moves on. Such failures include reading
                                            // parts[i + 1] or parts[i + 2] past the end of the
                                            // array, or calling Substring on a token that is too
                                            // short.
                                            try
                                            {
                                                // These flags record whether the characters at
                                                // positions 1, 2 and 6 of the token are decimal
                                                // digits after Trim; the branches below use them to
                                                // tell headers apart. A token shorter than 2 makes
                                                // Substring(1, 1) throw to the per-token catch. The
                                                // position 2 and 6 tests guard with Length >= 2 and
                                                // Length >= 6, so a token of exactly that length
                                                // still throws, and the inner empty catch leaves the
                                                // flag false.
                                                bool secondIsDigit = false;
                                                bool thirdIsDigit = false;
                                                bool seventhIsDigit = false;
                                                string character = parts[i].Substring(1, 1);
                                                int digit;
                                                if (int.TryParse(character.Trim(), out digit))
                                                {
                                                    secondIsDigit = true;
                                                }
                                                try
                                                {
                                                    if (parts[i].Length >= 2)
                                                    {
                                                        character = parts[i].Substring(2, 1);
                                                        if (int.TryParse(character.Trim(), out digit))
                                                        {
                                                            thirdIsDigit = true;
                                                        }
                                                    }
                                                }
                                                catch { }
                                                try
                                                {
                                                    if (parts[i].Length >= 6)
                                                    {
                                                        character = parts[i].Substring(6, 1);
                                                        if (int.TryParse(character.Trim(), out digit))
                                                        {
                                                            seventhIsDigit = true;
                                                        }
                                                    }
                                                }
                                                catch { }
                                                // A body header starts with the 18175 string but not
                                                // with the 18184 string. Only the first such header
                                                // is taken.
                                                if (parts[i].IndexOf(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18175), 0) == 0 && parts[i].IndexOf(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18184), 0) != 0 && !bodyFound)
                                                {
                                                    try
                                                    {
                                                        try
                                                        {
                                                            // The declared length is whatever remains after
                                                            // every occurrence of the 18175 string is removed
                                                            // from the token. A non-numeric remainder makes
                                                            // TryParse leave bodyLength at 0.
                                                            string lengthText = parts[i].Replace(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18175), "");
                                                            int bodyLength = 0;
                                                            int.TryParse(lengthText, out bodyLength);
                                                            // The body is read directly from section rather than
                                                            // from the tokens, because body text can contain the
                                                            // separator and be split across several tokens. The
                                                            // header plus separator is located with IndexOf,
                                                            // which finds its first occurrence in section.
                                                            string marker = parts[i];
                                                            marker += ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18020);
                                                            int markerIndex = section.IndexOf(marker, 0);
                                                            if (markerIndex != -1)
                                                            {
                                                                // The read takes up to 100 characters beyond the
                                                                // declared length so that the replacements below,
                                                                // which can change the length, still leave at least
                                                                // bodyLength characters. The result is cut back
                                                                // afterwards. For example, a declared 40 in a
                                                                // 500-character section reads 140 characters, then
                                                                // trims to 40. When fewer remain after the marker,
                                                                // only the declared length is read. A read that
                                                                // still runs off the end throws, the catch leaves
                                                                // body empty, and the fallback below takes over.
                                                                if (markerIndex + marker.Length + bodyLength + 100 < section.Length)
                                                                {
                                                                    body = section.Substring(markerIndex + marker.Length, bodyLength + 100);
                                                                }
                                                                else
                                                                {
                                                                    body = section.Substring(markerIndex + marker.Length, bodyLength);
                                                                }
                                                                // The first two replacements turn two sequences into
                                                                // Environment.NewLine, and the third turns a
                                                                // sequence into a double-quote character. All three
                                                                // run before the cut to bodyLength.
                                                                body = body.Replace(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18195), Environment.NewLine);
                                                                body = body.Replace(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18204), Environment.NewLine);
                                                                body = body.Replace(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18209), '"'.ToString());
                                                                // Cutting after the replacements measures bodyLength
                                                                // in the replaced text, so each replaced sequence
                                                                // counts as the characters it became.
                                                                if (body.Length > bodyLength)
                                                                {
                                                                    body = body.Substring(0, bodyLength);
                                                                }
                                                                bodyFound = true;
                                                            }
                                                        }
                                                        catch { }
                                                        // This fallback runs when the direct read left body
                                                        // empty: the header plus separator was not found,
                                                        // the read threw, or the declared length was 0. It
                                                        // rebuilds the body from the tokens that follow the
                                                        // header.
                                                        if (body.Length <= 0)
                                                        {
                                                            string lengthText = parts[i].Replace(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18175), "");
                                                            int length = 0;
                                                            int.TryParse(lengthText, out length);
                                                            // When the next token is longer than the declared
                                                            // length, its first length characters become the
                                                            // body. If parts[i + 1] lies past the end of the
                                                            // array, the catch around this branch is reached and
                                                            // bodyFound stays false.
                                                            if (length < parts[i + 1].Length)
                                                            {
                                                                body = parts[i + 1].Substring(0, length);
                                                                bodyFound = true;
                                                            }
                                                            else
                                                            {
                                                                // Otherwise the following tokens are appended until
                                                                // the declared length is reached, then the result is
                                                                // trimmed; for example, length 30 with tokens of 20
                                                                // and 15 characters gives 35 characters cut to 30.
                                                                // The separators between tokens are not put back. If
                                                                // the tokens run out, the throw leaves bodyFound
                                                                // false, but the partial text stays in body and is
                                                                // still set on the task.
                                                                int next = i + 1;
                                                                while (body.Length < length)
                                                                {
                                                                    body += parts[next];
                                                                    next++;
                                                                }
                                                                if (body.Length > length)
                                                                {
                                                                    body = body.Substring(0, length);
                                                                }
                                                                bodyFound = true;
                                                            }
                                                            // Only two of the three replacements from the direct
                                                            // read run on this path, and they run after the
                                                            // trim, so here the length counts characters before
                                                            // replacement.
                                                            body = body.Replace(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18204), Environment.NewLine);
                                                            body = body.Replace(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18209), '"'.ToString());
                                                        }
                                                    }
                                                    catch { }
                                                }
                                                else if (parts[i].IndexOf(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18231), 0) == 0 && secondIsDigit != false && !subjectFound)
                                                {
                                                    // A subject header starts with 18231 and has a digit
                                                    // at position 1; what remains after removing the
                                                    // prefix is its declared length. The value is kept
                                                    // only when the next token is strictly longer than
                                                    // that length. A next token of exactly that length
                                                    // is not taken, and a later subject header can still
                                                    // be used.
                                                    string lengthText = parts[i].Replace(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18231), "");
                                                    int length = 0;
                                                    int.TryParse(lengthText, out length);
                                                    if (length < parts[i + 1].Length)
                                                    {
                                                        altSubject = parts[i + 1].Substring(0, length);
                                                        subjectFound = true;
                                                    }
                                                }
                                                else if (parts[i].IndexOf(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18234), 0) == 0 && thirdIsDigit != false && !startFound)
                                                {
                                                    // A start header needs a digit at position 2, and
                                                    // its declared length only chooses the token. When
                                                    // the next token is longer than that length, the
                                                    // date is that token's first 8 characters; otherwise
                                                    // it is the first 8 characters of the token after
                                                    // it. A source token shorter than 8 characters
                                                    // throws and leaves startFound false.
                                                    string lengthText = parts[i].Replace(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18234), "");
                                                    int length = 0;
                                                    int.TryParse(lengthText, out length);
                                                    if (length < parts[i + 1].Length)
                                                    {
                                                        altStart = parts[i + 1].Substring(0, 8);
                                                        startFound = true;
                                                    }
                                                    else
                                                    {
                                                        altStart = parts[i + 2].Substring(0, 8);
                                                        startFound = true;
                                                    }
                                                }
                                                else if (parts[i].IndexOf(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18239), 0) == 0 && thirdIsDigit != false && !dueFound)
                                                {
                                                    // The due header uses the same token choice and
                                                    // 8-character read as the start header, for its own
                                                    // prefix, and also tests the digit at position 2.
                                                    string lengthText = parts[i].Replace(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18239), "");
                                                    int length = 0;
                                                    int.TryParse(lengthText, out length);
                                                    if (length < parts[i + 1].Length)
                                                    {
                                                        altDue = parts[i + 1].Substring(0, 8);
                                                        dueFound = true;
                                                    }
                                                    else
                                                    {
                                                        altDue = parts[i + 2].Substring(0, 8);
                                                        dueFound = true;
                                                    }
                                                }
                                                else if (parts[i].IndexOf(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18257), 0) == 0 && secondIsDigit != false && !extraFound)
                                                {
                                                    string lengthText = parts[i].Replace(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18260), "");
                                                    int length = 0;
                                                    int.TryParse(lengthText, out length);
                                                    if (length < parts[i + 1].Length)
                                                    {
                                                        string extraValue = parts[i + 1].Substring(0, length);
                                                        extraFound = true;
                                                    }
                                                }
                                                else if (parts[i].IndexOf(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18263), 0) == 0)
                                                {
                                                    // A status header also needs a digit at position 6.
                                                    // The value is the next token's first length
                                                    // characters, kept only when that token is longer
                                                    // than length.
                                                    if (seventhIsDigit && !statusFound)
                                                    {
                                                        string lengthText = parts[i].Replace(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18263), "");
                                                        int length = 0;
                                                        int.TryParse(lengthText, out length);
                                                        if (length < parts[i + 1].Length)
                                                        {
                                                            status = parts[i + 1].Substring(0, length);
                                                            statusFound = true;
                                                        }
                                                    }
                                                }
                                            }
                                            catch { }
                                        }
                                        // The ref subject wins when it is non-empty; the token
                                        // value is used only as a fallback.
                                        string taskSubject = subject;
                                        if (taskSubject.Length == 0)
                                        {
                                            if (altSubject.Length > 0)
                                            {
                                                taskSubject = altSubject;
                                            }
                                        }
                                        string taskStart = startDate;
                                        string taskDue = dueDate;
                                        // These tests read the ref dates after the fixed-offset
                                        // reads. A date found at the fixed offset, or passed in by
                                        // the caller, therefore always beats the token value.
                                        if (startDate.Length == 0)
                                        {
                                            if (altStart.Length > 0)
                                            {
                                                taskStart = altStart;
                                            }
                                        }
                                        if (dueDate.Length == 0)
                                        {
                                            if (altDue.Length > 0)
                                            {
                                                taskDue = altDue;
                                            }
                                        }
                                        // Each date needs at least 8 characters, split like the
                                        // yyyyMMdd form of the else branch. Characters 0-3, 4-5
                                        // and 6-7 are joined with the 5461 string, and the 18276
                                        // string is appended. A date shorter than 8 characters
                                        // throws, and the method returns 0 without adding a task.
                                        string startText = taskStart.Substring(0, 4);
                                        startText += ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5461);
                                        startText += taskStart.Substring(4, 2);
                                        startText += ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5461);
                                        startText += taskStart.Substring(6, 2);
                                        startText += ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18276);
                                        string dueText = taskDue.Substring(0, 4);
                                        dueText += ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5461);
                                        dueText += taskDue.Substring(4, 2);
                                        dueText += ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5461);
                                        dueText += taskDue.Substring(6, 2);
                                        dueText += ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18276);
                                        // Convert.ToDateTime parses with the current culture. Text
                                        // it cannot parse throws, the method returns 0, and
                                        // nothing is added to arrTempMsgs.
                                        DateTime start = Convert.ToDateTime(startText);
                                        DateTime due = Convert.ToDateTime(dueText);
                                        // The second constructor argument is left empty; a body
                                        // found among the tokens is set just below.
                                        MapiTask task = new MapiTask(taskSubject, string.Empty, start, due);
                                        if (body.Length > 0)
                                        {
                                            task.Body = body;
                                        }
                                        // Only five exact status strings map to a MapiTaskStatus.
                                        // Any other value leaves the status the constructor set.
                                        if (status.Length > 0)
                                        {
                                            if (status == ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18295))
                                            {
                                                task.Status = MapiTaskStatus.InProgress;
                                            }
                                            else if (status == ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18304))
                                            {
                                                task.Status = MapiTaskStatus.Complete;
                                            }
                                            else if (status == ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18313))
                                            {
                                                task.Status = MapiTaskStatus.Waiting;
                                            }
                                            else if (status == ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18328))
                                            {
                                                task.Status = MapiTaskStatus.NotStarted;
                                            }
                                            else if (status == ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(18337))
                                            {
                                                task.Status = MapiTaskStatus.Deferred;
                                            }
                                        }
                                        // The task must land at position index of arrTempMsgs, so
                                        // when the list is shorter, null entries fill the gap
                                        // first. With Count 2 and index 5, three nulls are added
                                        // and the task goes at position 5. A failure while padding
                                        // or adding is swallowed, and the method still returns 15.
                                        if (arrTempMsgs.Count != index)
                                        {
                                            try
                                            {
                                                while (arrTempMsgs.Count != index)
                                                {
                                                    arrTempMsgs.Add(null);
                                                }
                                                arrTempMsgs.Add(task);
                                            }
                                            catch { }
                                        }
                                        else
                                        {
                                            // Count already equals index, so appending puts the
                                            // task at position index.
                                            arrTempMsgs.Add(task);
                                        }
                                    }
                                    else
                                    {
                                        // Without a body section the dates are read as the 8
                                        // characters yyyyMMdd taken above. A value that is empty or
                                        // not such a date throws, and the call returns 0 without
                                        // adding a task.
                                        DateTime start = DateTime.ParseExact(startDate, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                                        DateTime due = DateTime.ParseExact(dueDate, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                                        // This path sets neither body nor status, and the subject
                                        // is the ref value as it stands.
                                        MapiTask task = new MapiTask(subject, string.Empty, start, due);
                                        // The task is placed at position index in the same way as
                                        // on the body path.
                                        if (arrTempMsgs.Count != index)
                                        {
                                            try
                                            {
                                                while (arrTempMsgs.Count != index)
                                                {
                                                    arrTempMsgs.Add(null);
                                                }
                                                arrTempMsgs.Add(task);
                                            }
                                            catch { }
                                        }
                                        else
                                        {
                                            arrTempMsgs.Add(task);
                                        }
                                    }
                                    // Both task-building paths end here, whether or not a body
                                    // section was found.
                                    return 15;
                                }
                            }
                        }
                    }
                }
            }
            catch { }
            // Every failure ends here with 0, including exceptions on the 8 path. The ref strings
            // may already hold values set before the failure.
            return 0;
        }

        /// <summary>
        /// Shows one inbox record as a row of lvItems. Off the UI thread it calls itself again
        /// through Invoke with the same arguments; on the UI thread, a null item adds nothing.
        /// </summary>
        private void AddInboxItem(InBoxClass item, int index)
        {
            try
            {
                if (!lvItems.InvokeRequired)
                {
                    if (item != null)
                    {
                        ListViewItem listItem = new ListViewItem();
                        // lastItemAtt is overwritten by every non-null item, so it holds the Att
                        // of the last row built.
                        lastItemAtt = item.Att;
                        // The row gets image 0 when Att equals the 32385 string exactly, and image
                        // 1 for any other value, null included.
                        if (item.Att == ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(32385))
                        {
                            listItem.ImageIndex = 0;
                        }
                        else
                        {
                            listItem.ImageIndex = 1;
                        }
                        // The item's own text stays empty, so the first column is blank. These
                        // sub-items fill the following columns in this order, which must line up
                        // with the columns of lvItems.
                        listItem.SubItems.Add(item.Serial);
                        listItem.SubItems.Add(item.DateTime);
                        listItem.SubItems.Add(item.From);
                        listItem.SubItems.Add(item.To);
                        listItem.SubItems.Add(item.Subject);
                        // On the UI thread, Control.Invoke runs the delegate at once and returns
                        // after the row is added.
                        this.Invoke(new MethodInvoker(() => { lvItems.Items.Add(listItem); }));
                    }
                }
                else
                {
                    // Invoke blocks the calling thread until the UI thread has run the call. An
                    // exception there is caught inside the repeated call, so none reaches this
                    // caller.
                    this.Invoke(new Action<InBoxClass, int>(AddInboxItem), new object[] { item, index });
                }
            }
            catch { }
        }

        /// <summary>
        /// Uses the same thread handling as AddInboxItem, with three sub-items. The row is added
        /// without Invoke because this branch only runs on the UI thread.
        /// </summary>
        private void AddTaskItem(TasksClass item, int index)
        {
            try
            {
                if (!lvItems.InvokeRequired)
                {
                    if (item != null)
                    {
                        ListViewItem listItem = new ListViewItem();
                        listItem.SubItems.Add(item.Serial);
                        listItem.SubItems.Add(item.SenderName);
                        listItem.SubItems.Add(item.Subject);
                        lvItems.Items.Add(listItem);
                    }
                }
                else
                {
                    this.Invoke(new Action<TasksClass, int>(AddTaskItem), new object[] { item, index });
                }
            }
            catch { }
        }

        /// <summary>
        /// Uses the same pattern for a calendar record: serial, start date and subject follow the
        /// blank first column.
        /// </summary>
        private void AddCalendarItem(CalendarClass item, int index)
        {
            try
            {
                if (!lvItems.InvokeRequired)
                {
                    if (item != null)
                    {
                        ListViewItem listItem = new ListViewItem();
                        listItem.SubItems.Add(item.Serial);
                        listItem.SubItems.Add(item.StartingDate);
                        listItem.SubItems.Add(item.Subject);
                        this.Invoke(new MethodInvoker(() => { lvItems.Items.Add(listItem); }));
                    }
                }
                else
                {
                    object[] arguments = new object[] { item, index };
                    this.Invoke(new Action<CalendarClass, int>(AddCalendarItem), arguments);
                }
            }
            catch { }
        }

        /// <summary>
        /// Uses the same pattern for a contact record: twelve sub-items follow the blank first
        /// column in the order below, and they must line up with the columns of lvItems.
        /// </summary>
        private void AddContactItem(ContactsClass item, int index)
        {
            try
            {
                if (!lvItems.InvokeRequired)
                {
                    if (item != null)
                    {
                        ListViewItem listItem = new ListViewItem();
                        listItem.SubItems.Add(item.SNo);
                        listItem.SubItems.Add(item.FullName);
                        listItem.SubItems.Add(item.Email);
                        listItem.SubItems.Add(item.Company);
                        listItem.SubItems.Add(item.JobTitle);
                        listItem.SubItems.Add(item.WebPageAddress);
                        listItem.SubItems.Add(item.BusinessAddress);
                        listItem.SubItems.Add(item.BusinessPhoneNo);
                        listItem.SubItems.Add(item.HomePhoneNo);
                        listItem.SubItems.Add(item.BusinessFaxNo);
                        listItem.SubItems.Add(item.MobilePhoneNo);
                        listItem.SubItems.Add(item.HomeAddress);
                        this.Invoke(new MethodInvoker(() => { lvItems.Items.Add(listItem); }));
                    }
                }
                else
                {
                    object[] arguments = new object[] { item, index };
                    this.Invoke(new Action<ContactsClass, int>(AddContactItem), arguments);
                }
            }
            catch { }
        }
    }
}
