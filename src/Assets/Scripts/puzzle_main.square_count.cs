/*
 * Builds block units that cover rectangles of board cells, and detects same-colour 2x2 squares and
 * straight runs on the board grid for this partial class. inv_unit_setup stamps a unit index into
 * unit_open_panel over a rectangle anchored at a top cell and growing toward larger x and smaller
 * y. It also places, rotates and scales that unit's sprite over the rectangle. The square checks
 * and run counters read panelToColor and panelToDrawable. move_count is their shared test that a
 * cell has a drawable with a movementdata_f entry of zero or less. square_count_check also writes
 * the color_move_check field and combocheck_data, so callers see side effects beyond the returned
 * value.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public partial class puzzle_main : MonoBehaviour
{
  /// <summary>
  /// Registers unit number counts as a block of kind invisible_panel anchored at cell (i, j).
  /// Column i and row j are the rectangle's corner, and the block extends to i+width-1 and down to
  /// j-height+1. Kinds 1-8 and 14-25 are rectangles of 3x7, 2x4, 3x5 or 2 cells. Kinds 10-13 are
  /// 1x1 or 2x2. Kinds 9 and above 25 match no branch, so only unit_set_type changes.
  /// </summary>
  void inv_unit_setup(int counts, int i, int j, int invisible_panel)
  {
    // Number of in-bounds cells the chosen branch stamped. Only one branch can run per call, so
    // the single counter serves every branch.
    int count = 0;
    // The unit's child named "Image" carries the SpriteRenderer whose sprite and scale every
    // branch sets.
    GameObject sprt = _bpanel_unit[counts].transform.Find("Image").gameObject;
    // Recorded before branching, so even an unmatched kind leaves its code here.
    unit_set_type[counts] = invisible_panel;

    //POLYMINO
    if (invisible_panel == 1) //VERTICAL7
    {
      // Kind 1 spans 3 columns by 7 rows: columns i..i+2 and rows j down to j-6.
      sprt.GetComponent<SpriteRenderer>().sprite = invisibl_img[0];
      for (int x = 0; x < 3; x++)
      {
        for (int y = 0; y < 7; y++)
        {
          // Cells outside 0..MAIN_MOVE_MAX_X or 0..MAIN_MOVE_MAX_Y are skipped and not counted. A
          // block near an edge therefore covers fewer cells. For example, with i = MAIN_MOVE_MAX_X
          // - 1 and all rows in range, only 2 of 3 columns are stamped and count ends at 14.
          if (i + x >= 0 && i + x <= MAIN_MOVE_MAX_X && j - y >= 0 && j - y <= MAIN_MOVE_MAX_Y)
          {
            unit_open_panel[i + x, j - y] = counts;
            count++;
          }
        }
      }
      // Centres the sprite on the middle column i+1 and middle row j-3 of the 3x7 block, with z =
      // -2.
      _bpanel_unit[counts].transform.localPosition = new Vector3(setPanelPos[i + 1], setPanelPos[j - 3], -2);
      // Stores how many cells this unit actually occupies, which may be fewer than 21 after edge
      // clipping.
      unit_set_panel[counts] = count;
      _bpanel_unit[counts].transform.rotation = Quaternion.Euler(0, 0, 0);
      // Uses a uniform scale of the long side (7 cells) on both axes. The horizontal kinds then
      // reuse the same sprite by rotation instead of a different scale.
      sprt.transform.localScale = new Vector3(bpW * 7, bpW * 7, 1);
    }
    // Kind 2 is the 7x3 transpose of kind 1: columns i..i+6 and rows j..j-2. It uses the same
    // first image turned 90 degrees.
    if (invisible_panel == 2) //HORIZON7
    {
      sprt.GetComponent<SpriteRenderer>().sprite = invisibl_img[0];
      for (int x = 0; x < 7; x++)
      {
        for (int y = 0; y < 3; y++)
        {
          if (i + x >= 0 && i + x <= MAIN_MOVE_MAX_X && j - y >= 0 && j - y <= MAIN_MOVE_MAX_Y)
          {
            unit_open_panel[i + x, j - y] = counts;
            count++;
          }
        }
      }

      // The middle cell of a 7x3 block is column i+3, row j-1.
      _bpanel_unit[counts].transform.localPosition = new Vector3(setPanelPos[i + 3], setPanelPos[j - 1], -2);
      unit_set_panel[counts] = count;
      // The 90 degree z rotation turns the vertically drawn image to lie along the 7-column span.
      _bpanel_unit[counts].transform.rotation = Quaternion.Euler(0, 0, 90);
      sprt.transform.localScale = new Vector3(bpW * 7, bpW * 7, 1);
    }

    // Kind 3 is 3 wide by 5 tall, with a middle cell at (i+1, j-2). Kind 4 is its horizontal turn.
    if (invisible_panel == 3) //VERTICAL5
    {
      sprt.GetComponent<SpriteRenderer>().sprite = invisibl_img[1];
      for (int x = 0; x < 3; x++)
      {
        for (int y = 0; y < 5; y++)
        {
          if (i + x >= 0 && i + x <= MAIN_MOVE_MAX_X && j - y >= 0 && j - y <= MAIN_MOVE_MAX_Y)
          {
            unit_open_panel[i + x, j - y] = counts;
            count++;
          }
        }
      }
      _bpanel_unit[counts].transform.localPosition = new Vector3(setPanelPos[i + 1], setPanelPos[j - 2], -2);
      unit_set_panel[counts] = count;
      _bpanel_unit[counts].transform.rotation = Quaternion.Euler(0, 0, 0);
      sprt.transform.localScale = new Vector3(bpW * 5, bpW * 5, 1);
    }

    if (invisible_panel == 4) //HORIZON5
    {
      sprt.GetComponent<SpriteRenderer>().sprite = invisibl_img[1];
      for (int x = 0; x < 5; x++)
      {
        for (int y = 0; y < 3; y++)
        {
          if (i + x >= 0 && i + x <= MAIN_MOVE_MAX_X && j - y >= 0 && j - y <= MAIN_MOVE_MAX_Y)
          {
            unit_open_panel[i + x, j - y] = counts;
            count++;
          }
        }
      }
      // The middle cell of the 5x3 block is column i+2, row j-1.
      _bpanel_unit[counts].transform.localPosition = new Vector3(setPanelPos[i + 2], setPanelPos[j - 1], -2);
      unit_set_panel[counts] = count;
      _bpanel_unit[counts].transform.rotation = Quaternion.Euler(0, 0, 90);
      sprt.transform.localScale = new Vector3(bpW * 5, bpW * 5, 1);
    }

    // Kind 5 is 2 wide by 4 tall. Even sizes have no middle cell, so the position below is offset
    // by half of bpW.
    if (invisible_panel == 5) //VERTICAL4
    {
      sprt.GetComponent<SpriteRenderer>().sprite = invisibl_img[2];
      for (int x = 0; x < 2; x++)
      {
        for (int y = 0; y < 4; y++)
        {
          if (i + x >= 0 && i + x <= MAIN_MOVE_MAX_X && j - y >= 0 && j - y <= MAIN_MOVE_MAX_Y)
          {
            unit_open_panel[i + x, j - y] = counts;
            count++;
          }
        }
      }
      // The centre is half a cell off column i+1 and row j-2, between the two middle columns and
      // the two middle rows of the 2x4 block.
      _bpanel_unit[counts].transform.localPosition = new Vector3(setPanelPos[i + 1] - bpW / 2, setPanelPos[j - 2] + bpW / 2, -2);
      unit_set_panel[counts] = count;
      _bpanel_unit[counts].transform.rotation = Quaternion.Euler(0, 0, 0);
      sprt.transform.localScale = new Vector3(bpW * 4, bpW * 4, 1);
    }

    // Kind 6 is 4 wide by 2 tall, rotated like the other horizontal kinds.
    if (invisible_panel == 6) //HORIZON4
    {
      sprt.GetComponent<SpriteRenderer>().sprite = invisibl_img[2];
      for (int x = 0; x < 4; x++)
      {
        for (int y = 0; y < 2; y++)
        {
          if (i + x >= 0 && i + x <= MAIN_MOVE_MAX_X && j - y >= 0 && j - y <= MAIN_MOVE_MAX_Y)
          {
            unit_open_panel[i + x, j - y] = counts;
            count++;
          }
        }
      }
      // Half a cell off column i+2 and row j, between columns i+1/i+2 and rows j/j-1.
      _bpanel_unit[counts].transform.localPosition = new Vector3(setPanelPos[i + 2] - bpW / 2, setPanelPos[j] - bpW / 2, -2);
      unit_set_panel[counts] = count;
      _bpanel_unit[counts].transform.rotation = Quaternion.Euler(0, 0, 90);
      sprt.transform.localScale = new Vector3(bpW * 4, bpW * 4, 1);
    }

    // Kind 7 writes cells (i, j) and (i, j-1) directly, without the range filter. The caller must
    // pass j >= 1 and in-range indices. The count is fixed at 2.
    if (invisible_panel == 7) //VERTICAL2
    {
      sprt.GetComponent<SpriteRenderer>().sprite = invisibl_img[3];
      unit_open_panel[i, j] = counts;
      unit_open_panel[i, j - 1] = counts;
      unit_set_panel[counts] = 2;
      // The centre sits half of bpW off row j, between the two covered rows.
      _bpanel_unit[counts].transform.localPosition = new Vector3(setPanelPos[i], setPanelPos[j] - bpW / 2, -2);
      _bpanel_unit[counts].transform.rotation = Quaternion.Euler(0, 0, 0);
      sprt.transform.localScale = new Vector3(bpW * 2, bpW * 2, 1);
    }

    // Kind 8 writes (i, j) and (i+1, j) directly, so i+1 must be a valid column index.
    if (invisible_panel == 8) //HORIZON2
    {
      sprt.GetComponent<SpriteRenderer>().sprite = invisibl_img[3];
      unit_open_panel[i, j] = counts;
      unit_open_panel[i + 1, j] = counts;
      unit_set_panel[counts] = 2;
      _bpanel_unit[counts].transform.localPosition = new Vector3(setPanelPos[i] + bpW / 2, setPanelPos[j], -2);
      _bpanel_unit[counts].transform.rotation = Quaternion.Euler(0, 0, 90);
      sprt.transform.localScale = new Vector3(bpW * 2, bpW * 2, 1);
    }


    //MONO-BLOCK
    if (invisible_panel == 10) //1x1
    {
      // Kind 10 is a single cell at (i, j) using sp_image16. Kind 12 is the same shape with
      // sp_image17.
      sprt.GetComponent<SpriteRenderer>().sprite = sp_image16;
      unit_open_panel[i, j] = counts;
      _bpanel_unit[counts].transform.localPosition = new Vector3(setPanelPos[i], setPanelPos[j], -2);
      // Repeats the assignment made before branching; the value is the same.
      unit_set_type[counts] = 10;
      unit_set_panel[counts] = 1;
      _bpanel_unit[counts].transform.rotation = Quaternion.Euler(0, 0, 0);
      sprt.transform.localScale = new Vector3(bpW * 1, bpW * 1, 1);
    }
    // Kind 11 covers the 2x2 square of columns i..i+1 and rows j..j-1, with edge clipping like the
    // larger blocks.
    if (invisible_panel == 11) //2x2
    {
      sprt.GetComponent<SpriteRenderer>().sprite = sp_image16;
      for (int x = 0; x < 2; x++)
      {
        for (int y = 0; y < 2; y++)
        {
          if (i + x >= 0 && i + x <= MAIN_MOVE_MAX_X && j - y >= 0 && j - y <= MAIN_MOVE_MAX_Y)
          {
            unit_open_panel[i + x, j - y] = counts;
            count++;
          }
        }
      }
      // Centre is half a cell right of column i and half a cell off row j toward row j-1.
      _bpanel_unit[counts].transform.localPosition = new Vector3(setPanelPos[i] + bpW / 2, setPanelPos[j] - bpW / 2, -2);
      unit_set_type[counts] = 11;
      unit_set_panel[counts] = count;
      _bpanel_unit[counts].transform.rotation = Quaternion.Euler(0, 0, 0);
      sprt.transform.localScale = new Vector3(bpW * 2, bpW * 2, 1);
    }
    // Same single-cell layout as kind 10, distinguished only by sprite and type code 12.
    if (invisible_panel == 12) //1x1
    {
      sprt.GetComponent<SpriteRenderer>().sprite = sp_image17;
      unit_open_panel[i, j] = counts;
      _bpanel_unit[counts].transform.localPosition = new Vector3(setPanelPos[i], setPanelPos[j], -2);
      unit_set_type[counts] = 12;
      unit_set_panel[counts] = 1;
      _bpanel_unit[counts].transform.rotation = Quaternion.Euler(0, 0, 0);
      sprt.transform.localScale = new Vector3(bpW * 1, bpW * 1, 1);
    }
    // Same 2x2 layout as kind 11, with sp_image17 and type code 13.
    if (invisible_panel == 13) //2x2
    {
      sprt.GetComponent<SpriteRenderer>().sprite = sp_image17;
      for (int x = 0; x < 2; x++)
      {
        for (int y = 0; y < 2; y++)
        {
          if (i + x >= 0 && i + x <= MAIN_MOVE_MAX_X && j - y >= 0 && j - y <= MAIN_MOVE_MAX_Y)
          {
            unit_open_panel[i + x, j - y] = counts;
            count++;
          }
        }
      }
      _bpanel_unit[counts].transform.localPosition = new Vector3(setPanelPos[i] + bpW / 2, setPanelPos[j] - bpW / 2, -2);
      unit_set_type[counts] = 13;
      unit_set_panel[counts] = count;
      _bpanel_unit[counts].transform.rotation = Quaternion.Euler(0, 0, 0);
      sprt.transform.localScale = new Vector3(bpW * 2, bpW * 2, 1);
    }

    //COMBO-BLOCK
    if (invisible_panel == 14) //L_PIECE_VERTICAL2
    {
      // Kinds 14-25 repeat the polymino footprints with other sprites. 14/15 and 20/21 match the
      // 2x4 and 4x2 layout of kinds 5/6. 16/17 and 22/23 match the 3x5 and 5x3 layout of kinds
      // 3/4. 18/19 and 24/25 match the 3x7 and 7x3 layout of kinds 1/2.
      sprt.GetComponent<SpriteRenderer>().sprite = sp_image18;
      for (int x = 0; x < 2; x++)
      {
        for (int y = 0; y < 4; y++)
        {
          if (i + x >= 0 && i + x <= MAIN_MOVE_MAX_X && j - y >= 0 && j - y <= MAIN_MOVE_MAX_Y)
          {
            unit_open_panel[i + x, j - y] = counts;
            count++;
          }
        }
      }
      _bpanel_unit[counts].transform.localPosition = new Vector3(setPanelPos[i + 1] - bpW / 2, setPanelPos[j - 2] + bpW / 2, -2);
      unit_set_panel[counts] = count;
      _bpanel_unit[counts].transform.rotation = Quaternion.Euler(0, 0, 0);
      sprt.transform.localScale = new Vector3(bpW * 4, bpW * 4, 1);
    }
    if (invisible_panel == 15) //L_PIECE_HORIZON2
    {
      sprt.GetComponent<SpriteRenderer>().sprite = sp_image18;
      for (int x = 0; x < 4; x++)
      {
        for (int y = 0; y < 2; y++)
        {
          if (i + x >= 0 && i + x <= MAIN_MOVE_MAX_X && j - y >= 0 && j - y <= MAIN_MOVE_MAX_Y)
          {
            unit_open_panel[i + x, j - y] = counts;
            count++;
          }
        }
      }
      _bpanel_unit[counts].transform.localPosition = new Vector3(setPanelPos[i + 2] - bpW / 2, setPanelPos[j] - bpW / 2, -2);
      unit_set_panel[counts] = count;
      _bpanel_unit[counts].transform.rotation = Quaternion.Euler(0, 0, 90);
      sprt.transform.localScale = new Vector3(bpW * 4, bpW * 4, 1);
    }
    if (invisible_panel == 16) //L_PIECE_VERTICAL3
    {
      // 3x5 block with the sp_image19 sprite, centred on cell (i+1, j-2).
      sprt.GetComponent<SpriteRenderer>().sprite = sp_image19;
      for (int x = 0; x < 3; x++)
      {
        for (int y = 0; y < 5; y++)
        {
          if (i + x >= 0 && i + x <= MAIN_MOVE_MAX_X && j - y >= 0 && j - y <= MAIN_MOVE_MAX_Y)
          {
            unit_open_panel[i + x, j - y] = counts;
            count++;
          }
        }
      }
      _bpanel_unit[counts].transform.localPosition = new Vector3(setPanelPos[i + 1], setPanelPos[j - 2], -2);
      unit_set_panel[counts] = count;
      _bpanel_unit[counts].transform.rotation = Quaternion.Euler(0, 0, 0);
      sprt.transform.localScale = new Vector3(bpW * 5, bpW * 5, 1);
    }
    if (invisible_panel == 17) //L_PIECE_HORIZON3
    {
      sprt.GetComponent<SpriteRenderer>().sprite = sp_image19;
      for (int x = 0; x < 5; x++)
      {
        for (int y = 0; y < 3; y++)
        {
          if (i + x >= 0 && i + x <= MAIN_MOVE_MAX_X && j - y >= 0 && j - y <= MAIN_MOVE_MAX_Y)
          {
            unit_open_panel[i + x, j - y] = counts;
            count++;
          }
        }
      }
      _bpanel_unit[counts].transform.localPosition = new Vector3(setPanelPos[i + 2], setPanelPos[j - 1], -2);
      unit_set_panel[counts] = count;
      _bpanel_unit[counts].transform.rotation = Quaternion.Euler(0, 0, 90);
      sprt.transform.localScale = new Vector3(bpW * 5, bpW * 5, 1);
    }
    if (invisible_panel == 18) //L_PIECE_VERTICAL7
    {
      // 3x7 block with sp_image20, centred on cell (i+1, j-3) like kind 1.
      sprt.GetComponent<SpriteRenderer>().sprite = sp_image20;
      for (int x = 0; x < 3; x++)
      {
        for (int y = 0; y < 7; y++)
        {
          if (i + x >= 0 && i + x <= MAIN_MOVE_MAX_X && j - y >= 0 && j - y <= MAIN_MOVE_MAX_Y)
          {
            unit_open_panel[i + x, j - y] = counts;
            count++;
          }
        }
      }
      _bpanel_unit[counts].transform.localPosition = new Vector3(setPanelPos[i + 1], setPanelPos[j - 3], -2);
      unit_set_panel[counts] = count;
      _bpanel_unit[counts].transform.rotation = Quaternion.Euler(0, 0, 0);
      sprt.transform.localScale = new Vector3(bpW * 7, bpW * 7, 1);
    }
    if (invisible_panel == 19) //L_PIECE_HORIZON7
    {
      sprt.GetComponent<SpriteRenderer>().sprite = sp_image20;
      for (int x = 0; x < 7; x++)
      {
        for (int y = 0; y < 3; y++)
        {
          if (i + x >= 0 && i + x <= MAIN_MOVE_MAX_X && j - y >= 0 && j - y <= MAIN_MOVE_MAX_Y)
          {
            unit_open_panel[i + x, j - y] = counts;
            count++;
          }
        }
      }
      _bpanel_unit[counts].transform.localPosition = new Vector3(setPanelPos[i + 3], setPanelPos[j - 1], -2);
      unit_set_panel[counts] = count;
      _bpanel_unit[counts].transform.rotation = Quaternion.Euler(0, 0, 90);
      sprt.transform.localScale = new Vector3(bpW * 7, bpW * 7, 1);
    }
    if (invisible_panel == 20) //L_TETROMINO_VERTICAL2
    {
      // 2x4 block with sp_image24, positioned with the same half-cell offsets as kind 5.
      sprt.GetComponent<SpriteRenderer>().sprite = sp_image24;
      for (int x = 0; x < 2; x++)
      {
        for (int y = 0; y < 4; y++)
        {
          if (i + x >= 0 && i + x <= MAIN_MOVE_MAX_X && j - y >= 0 && j - y <= MAIN_MOVE_MAX_Y)
          {
            unit_open_panel[i + x, j - y] = counts;
            count++;
          }
        }
      }
      _bpanel_unit[counts].transform.localPosition = new Vector3(setPanelPos[i + 1] - bpW / 2, setPanelPos[j - 2] + bpW / 2, -2);
      unit_set_panel[counts] = count;
      _bpanel_unit[counts].transform.rotation = Quaternion.Euler(0, 0, 0);
      sprt.transform.localScale = new Vector3(bpW * 4, bpW * 4, 1);
    }
    if (invisible_panel == 21) //L_TETROMINO_HORIZON2
    {
      sprt.GetComponent<SpriteRenderer>().sprite = sp_image24;
      for (int x = 0; x < 4; x++)
      {
        for (int y = 0; y < 2; y++)
        {
          if (i + x >= 0 && i + x <= MAIN_MOVE_MAX_X && j - y >= 0 && j - y <= MAIN_MOVE_MAX_Y)
          {
            unit_open_panel[i + x, j - y] = counts;
            count++;
          }
        }
      }
      _bpanel_unit[counts].transform.localPosition = new Vector3(setPanelPos[i + 2] - bpW / 2, setPanelPos[j] - bpW / 2, -2);
      unit_set_panel[counts] = count;
      _bpanel_unit[counts].transform.rotation = Quaternion.Euler(0, 0, 90);
      sprt.transform.localScale = new Vector3(bpW * 4, bpW * 4, 1);
    }
    if (invisible_panel == 22) //L_TETROMINO_VERTICAL3
    {
      // 3x5 block with sp_image25, centred on cell (i+1, j-2).
      sprt.GetComponent<SpriteRenderer>().sprite = sp_image25;
      for (int x = 0; x < 3; x++)
      {
        for (int y = 0; y < 5; y++)
        {
          if (i + x >= 0 && i + x <= MAIN_MOVE_MAX_X && j - y >= 0 && j - y <= MAIN_MOVE_MAX_Y)
          {
            unit_open_panel[i + x, j - y] = counts;
            count++;
          }
        }
      }
      _bpanel_unit[counts].transform.localPosition = new Vector3(setPanelPos[i + 1], setPanelPos[j - 2], -2);
      unit_set_panel[counts] = count;
      _bpanel_unit[counts].transform.rotation = Quaternion.Euler(0, 0, 0);
      sprt.transform.localScale = new Vector3(bpW * 5, bpW * 5, 1);
    }
    if (invisible_panel == 23) //L_TETROMINO_HORIZON3
    {
      sprt.GetComponent<SpriteRenderer>().sprite = sp_image25;
      for (int x = 0; x < 5; x++)
      {
        for (int y = 0; y < 3; y++)
        {
          if (i + x >= 0 && i + x <= MAIN_MOVE_MAX_X && j - y >= 0 && j - y <= MAIN_MOVE_MAX_Y)
          {
            unit_open_panel[i + x, j - y] = counts;
            count++;
          }
        }
      }
      _bpanel_unit[counts].transform.localPosition = new Vector3(setPanelPos[i + 2], setPanelPos[j - 1], -2);
      unit_set_panel[counts] = count;
      _bpanel_unit[counts].transform.rotation = Quaternion.Euler(0, 0, 90);
      sprt.transform.localScale = new Vector3(bpW * 5, bpW * 5, 1);
    }
    if (invisible_panel == 24) //L_TETROMINO_VERTICAL7
    {
      // 3x7 block with sp_image26, centred on cell (i+1, j-3).
      sprt.GetComponent<SpriteRenderer>().sprite = sp_image26;
      for (int x = 0; x < 3; x++)
      {
        for (int y = 0; y < 7; y++)
        {
          if (i + x >= 0 && i + x <= MAIN_MOVE_MAX_X && j - y >= 0 && j - y <= MAIN_MOVE_MAX_Y)
          {
            unit_open_panel[i + x, j - y] = counts;
            count++;
          }
        }
      }

      _bpanel_unit[counts].transform.localPosition = new Vector3(setPanelPos[i + 1], setPanelPos[j - 3], -2);
      unit_set_panel[counts] = count;
      _bpanel_unit[counts].transform.rotation = Quaternion.Euler(0, 0, 0);
      sprt.transform.localScale = new Vector3(bpW * 7, bpW * 7, 1);
    }
    if (invisible_panel == 25) //L_TETROMINO_HORIZON7
    {
      sprt.GetComponent<SpriteRenderer>().sprite = sp_image26;
      for (int x = 0; x < 7; x++)
      {
        for (int y = 0; y < 3; y++)
        {
          if (i + x >= 0 && i + x <= MAIN_MOVE_MAX_X && j - y >= 0 && j - y <= MAIN_MOVE_MAX_Y)
          {
            unit_open_panel[i + x, j - y] = counts;
            count++;
          }
        }
      }
      // 7x3 block with sp_image26, centred on cell (i+3, j-1) and rotated 90 degrees.
      _bpanel_unit[counts].transform.localPosition = new Vector3(setPanelPos[i + 3], setPanelPos[j - 1], -2);
      unit_set_panel[counts] = count;
      _bpanel_unit[counts].transform.rotation = Quaternion.Euler(0, 0, 90);
      sprt.transform.localScale = new Vector3(bpW * 7, bpW * 7, 1);
    }
  }

  /// <summary>
  /// Tests the four 2x2 squares that have (x, y) as a corner: toward y+1 or y-1, combined with x+1
  /// or x-1. A square counts only if its three other cells share (x, y)'s colour and each passes
  /// move_count. It returns panelToDrawable[x, y] if any square qualifies, else 0. The start cell
  /// itself is not tested with move_count. Nothing is written, and combo_d does not affect the
  /// result.
  /// </summary>
  public int square_count_check_DD(int x, int y, int combo_d)
  {
    int color = panelToColor[x, y];
    int num = panelToDrawable[x, y];
    // These flags are reset at the top of each square's block, so one square's result never leaks
    // into the next.
    bool mcheck_DD = false;
    bool mcheck_DD2 = false;
    int back_num = 0;
    // The y bound is checked before any y+1 read, and x bounds are checked inside. Squares that
    // would leave the grid are skipped, so a corner cell can have at most one candidate square.
    if (y + 1 < MAX_Y)
    {
      mcheck_DD = false;
      mcheck_DD2 = false;
      if (panelToColor[x, y + 1] == color && move_count(x, y + 1))
      {
        mcheck_DD = true;
      }
      if (x + 1 < MAX_X && panelToColor[x + 1, y] == color && move_count(x + 1, y))
      {
        mcheck_DD2 = true;
      }
      // Because && stops at the first false operand, the diagonal cell is read only when
      // mcheck_DD2 is true. That flag already proved x+1 < MAX_X, so the read stays in range.
      if (mcheck_DD == true && mcheck_DD2 == true && panelToColor[x + 1, y + 1] == color && move_count(x + 1, y + 1))
      {
        back_num = num;
      }
    }

    // The second square uses the x-1 neighbour. It is guarded by x - 1 > -1 in the same way.
    if (y + 1 < MAX_Y)
    {
      mcheck_DD = false;
      mcheck_DD2 = false;
      if (panelToColor[x, y + 1] == color && move_count(x, y + 1))
      {
        mcheck_DD = true;
      }
      if (x - 1 > -1 && panelToColor[x - 1, y] == color && move_count(x - 1, y))
      {
        mcheck_DD2 = true;
      }
      if (mcheck_DD == true && mcheck_DD2 == true && panelToColor[x - 1, y + 1] == color && move_count(x - 1, y + 1))
      {
        back_num = num;
      }
    }



    // The third and fourth squares repeat the same test toward y-1.
    if (y - 1 > -1)
    {
      mcheck_DD = false;
      mcheck_DD2 = false;
      if (panelToColor[x, y - 1] == color && move_count(x, y - 1))
      {
        mcheck_DD = true;
      }
      if (x + 1 < MAX_X && panelToColor[x + 1, y] == color && move_count(x + 1, y))
      {
        mcheck_DD2 = true;
      }
      if (mcheck_DD == true && mcheck_DD2 == true && panelToColor[x + 1, y - 1] == color && move_count(x + 1, y - 1))
      {
        back_num = num;
      }
    }
    if (y - 1 > -1)
    {
      mcheck_DD = false;
      mcheck_DD2 = false;

      if (panelToColor[x, y - 1] == color && move_count(x, y - 1))
      {
        mcheck_DD = true;
      }
      if (x - 1 > -1 && panelToColor[x - 1, y] == color && move_count(x - 1, y))
      {
        mcheck_DD2 = true;
      }
      if (mcheck_DD == true && mcheck_DD2 == true && panelToColor[x - 1, y - 1] == color && move_count(x - 1, y - 1))
      {
        back_num = num;
      }
    }
    // The value is the same whichever squares matched, so callers learn only whether at least one
    // qualified.
    return back_num;
  }

  /// <summary>
  /// Finds the same four corner squares as square_count_check_DD, but matches on colour alone. It
  /// only runs for colours 1..9; other colours return 0. For each matched square it sets
  /// color_move_check when any of the three other cells has a drawable with a movementdata_f entry
  /// above 0. With combo_d == 1, it also merges the square's labels in combocheck_data. It returns
  /// the label of the last matched square, or 0 if none matched.
  /// </summary>
  public int square_count_check(int x, int y, int combo_d)
  {
    int color = panelToColor[x, y];
    int num = panelToDrawable[x, y];
    bool mcheck = false;
    bool mcheck2 = false;
    int back_num = 0;

    // Colour 0 and values of 10 or more never form squares here.
    if (color > 0 && color < 10)
    {
      if (y + 1 < MAX_Y)
      {
        mcheck = false;
        mcheck2 = false;
        if (panelToColor[x, y + 1] == color)
        {
          mcheck = true;
        }
        if (x + 1 < MAX_X && panelToColor[x + 1, y] == color)
        {
          mcheck2 = true;
        }
        if (mcheck == true && mcheck2 == true && panelToColor[x + 1, y + 1] == color)
        {
          // color_move_check is only ever set true here, never cleared. The caller must reset it
          // before a scan to know whether this scan saw a moving cell. The start cell (x, y) is
          // not included in the test.
          if (movementdata_f[panelToDrawable[x, y + 1]] > 0) color_move_check = true;
          if (movementdata_f[panelToDrawable[x + 1, y]] > 0) color_move_check = true;
          if (movementdata_f[panelToDrawable[x + 1, y + 1]] > 0) color_move_check = true;
          // Merging works like union by label. The last positive label among the four cells, in
          // the order (x,y), side, y-neighbour, diagonal, wins. If none is positive, num is used,
          // and all four cells take the chosen label.
          if (combo_d == 1)
          {
            // num persists across the four squares. A label chosen for the first square becomes
            // the default for the next, so squares overlapping at (x, y) end up sharing one label.
            // Example: side cell labelled 5, others 0, gives label 5 to all four cells. Then a
            // second square with unlabelled cells also takes 5.
            if (combocheck_data[x, y] > 0) num = combocheck_data[x, y];
            if (combocheck_data[x + 1, y] > 0) num = combocheck_data[x + 1, y];
            if (combocheck_data[x, y + 1] > 0) num = combocheck_data[x, y + 1];
            if (combocheck_data[x + 1, y + 1] > 0) num = combocheck_data[x + 1, y + 1];
            combocheck_data[x, y] = num;
            combocheck_data[x + 1, y] = num;
            combocheck_data[x, y + 1] = num;
            combocheck_data[x + 1, y + 1] = num;
          }
          // With combo_d other than 1, num stays as panelToDrawable[x, y] unless an earlier square
          // changed it.
          back_num = num;
        }
      }

      // Square toward x-1 and y+1. The x-1 guard is inside mcheck2, so the diagonal read stays in
      // range.
      if (y + 1 < MAX_Y)
      {
        mcheck = false;
        mcheck2 = false;
        if (panelToColor[x, y + 1] == color)
        {
          mcheck = true;
        }
        if (x - 1 > -1 && panelToColor[x - 1, y] == color)
        {
          mcheck2 = true;
        }
        if (mcheck == true && mcheck2 == true && panelToColor[x - 1, y + 1] == color)
        {
          if (movementdata_f[panelToDrawable[x, y + 1]] > 0) color_move_check = true;
          if (movementdata_f[panelToDrawable[x - 1, y]] > 0) color_move_check = true;
          if (movementdata_f[panelToDrawable[x - 1, y + 1]] > 0) color_move_check = true;
          if (combo_d == 1)
          {
            if (combocheck_data[x, y] > 0) num = combocheck_data[x, y];
            if (combocheck_data[x - 1, y] > 0) num = combocheck_data[x - 1, y];
            if (combocheck_data[x, y + 1] > 0) num = combocheck_data[x, y + 1];
            if (combocheck_data[x - 1, y + 1] > 0) num = combocheck_data[x - 1, y + 1];
            combocheck_data[x, y] = num;
            combocheck_data[x - 1, y] = num;
            combocheck_data[x, y + 1] = num;
            combocheck_data[x - 1, y + 1] = num;
          }
          back_num = num;


        }
      }



      // The last two squares are toward y-1, checked in the same x+1 then x-1 order.
      if (y - 1 > -1)
      {
        mcheck = false;
        mcheck2 = false;
        if (panelToColor[x, y - 1] == color)
        {
          mcheck = true;
        }
        if (x + 1 < MAX_X && panelToColor[x + 1, y] == color)
        {
          mcheck2 = true;
        }
        if (mcheck == true && mcheck2 == true && panelToColor[x + 1, y - 1] == color)
        {
          if (movementdata_f[panelToDrawable[x, y - 1]] > 0) color_move_check = true;
          if (movementdata_f[panelToDrawable[x + 1, y]] > 0) color_move_check = true;
          if (movementdata_f[panelToDrawable[x + 1, y - 1]] > 0) color_move_check = true;
          if (combo_d == 1)
          {
            if (combocheck_data[x, y] > 0) num = combocheck_data[x, y];
            if (combocheck_data[x + 1, y] > 0) num = combocheck_data[x + 1, y];
            if (combocheck_data[x, y - 1] > 0) num = combocheck_data[x, y - 1];
            if (combocheck_data[x + 1, y - 1] > 0) num = combocheck_data[x + 1, y - 1];
            combocheck_data[x, y] = num;
            combocheck_data[x + 1, y] = num;
            combocheck_data[x, y - 1] = num;
            combocheck_data[x + 1, y - 1] = num;
          }
          back_num = num;
        }
      }
      // The final square wins the returned label if it matches, because each match overwrites
      // back_num.
      if (y - 1 > -1)
      {
        mcheck = false;
        mcheck2 = false;

        if (panelToColor[x, y - 1] == color)
        {
          mcheck = true;
        }
        if (x - 1 > -1 && panelToColor[x - 1, y] == color)
        {
          mcheck2 = true;
        }
        if (mcheck == true && mcheck2 == true && panelToColor[x - 1, y - 1] == color)
        {
          if (movementdata_f[panelToDrawable[x, y - 1]] > 0) color_move_check = true;
          if (movementdata_f[panelToDrawable[x - 1, y]] > 0) color_move_check = true;
          if (movementdata_f[panelToDrawable[x - 1, y - 1]] > 0) color_move_check = true;
          if (combo_d == 1)
          {
            if (combocheck_data[x, y] > 0) num = combocheck_data[x, y];
            if (combocheck_data[x - 1, y] > 0) num = combocheck_data[x - 1, y];
            if (combocheck_data[x, y - 1] > 0) num = combocheck_data[x, y - 1];
            if (combocheck_data[x - 1, y - 1] > 0) num = combocheck_data[x - 1, y - 1];
            combocheck_data[x, y] = num;
            combocheck_data[x - 1, y] = num;
            combocheck_data[x, y - 1] = num;
            combocheck_data[x - 1, y - 1] = num;
          }
          back_num = num;
        }
      }
    }
    // A result of 0 means no square matched, as long as drawable and label values used as num are
    // positive.
    return back_num;
  }

  /// <summary>
  /// A cell passes only if it holds a drawable (panelToDrawable &gt; 0) whose movementdata_f entry
  /// is 0 or less. An empty cell (index 0 or negative) always fails.
  /// </summary>
  bool move_count(int x, int y)
  {
    bool mc = true;
    int num = panelToDrawable[x, y];
    // movementdata_f is only indexed for positive drawable numbers, so empty cells never read it.
    if (num > 0)
    {
      if (movementdata_f[num] > 0)
      {
        mc = false;
      }
      else
      {
        mc = true;
      }
    }
    else { mc = false; }
    // The initial true is always replaced: every path through the if/else assigns mc.
    return mc;
  }

  /// <summary>
  /// Counts the horizontal run of same-colour cells (colour 1..9) through (x, y) by recursing left
  /// and right. Cells with other colours return 1 without recursing. delocount is passed along
  /// unchanged.
  /// </summary>
  public int count_checkX_b(int x, int y, int delocount)
  {
    int color = panelToColor[x, y];
    int num = 1;
    if (color > 0 && color < 10)
    {
      // Blanking the cell to 0 stops the neighbour's recursion from stepping back into it, because
      // 0 never equals a colour in 1..9. Without this, two matching neighbours would recurse
      // forever.
      panelToColor[x, y] = 0;
      // Example: row colours 2,2,2,3 with x = 1. Cell 1 blanks itself and recurses right to cell
      // 2, which finds cell 3 a different colour and cell 1 blanked, so it returns 1. Left, cell 0
      // returns 1. The total is 3.
      if (x + 1 < MAX_X && panelToColor[x + 1, y] == color) { num += count_checkX_b(x + 1, y, delocount); }
      if (x - 1 >= 0 && panelToColor[x - 1, y] == color) { num += count_checkX_b(x - 1, y, delocount); }
      // Restoring the colour on the way out leaves panelToColor unchanged once the top call
      // returns. Recursion depth is at most the run length, bounded by MAX_X.
      panelToColor[x, y] = color;
    }
    return num;
  }

  /// <summary>
  /// Vertical counterpart of count_checkX_b. It walks y+1 and y-1 and uses the same
  /// blank-and-restore step to avoid revisiting cells.
  /// </summary>
  public int count_checkY_b(int x, int y)
  {
    int color = panelToColor[x, y];
    int num = 1;
    if (color > 0 && color < 10)
    {
      panelToColor[x, y] = 0;
      // Only unbroken runs along column x are counted; a gap of another colour or 0 ends the walk
      // on that side.
      if (y + 1 < MAX_Y && panelToColor[x, y + 1] == color) { num += count_checkY_b(x, y + 1); }
      if (y - 1 >= 0 && panelToColor[x, y - 1] == color) { num += count_checkY_b(x, y - 1); }
      panelToColor[x, y] = color;
    }
    return num;
  }

  /// <summary>
  /// Like count_checkX_b, but each neighbour must also pass move_count, so cells without a drawable
  /// or still moving end the run. The start cell is counted without that test.
  /// </summary>
  public int count_checkX(int x, int y, int delocount)
  {
    int color = panelToColor[x, y];
    int num = 1;
    if (color > 0 && color < 10)
    {
      panelToColor[x, y] = 0;
      // The colour check comes first, and the blanked start cell (colour 0) can never match, so
      // move_count is only consulted for genuine same-colour neighbours.
      if (x + 1 < MAX_X && panelToColor[x + 1, y] == color && move_count(x + 1, y)) { num += count_checkX(x + 1, y, delocount); }
      if (x - 1 >= 0 && panelToColor[x - 1, y] == color && move_count(x - 1, y)) { num += count_checkX(x - 1, y, delocount); }
      panelToColor[x, y] = color;
    }
    return num;
  }

  /// <summary>
  /// Vertical counterpart of count_checkX, with the same move_count filter on every cell except the
  /// starting one.
  /// </summary>
  public int count_checkY(int x, int y)
  {
    int color = panelToColor[x, y];
    int num = 1;
    if (color > 0 && color < 10)
    {
      panelToColor[x, y] = 0;
      // A moving cell in the middle of a column splits the run. For example, colours 4,4,4 with
      // the middle cell moving, starting at the top, gives a count of 1.
      if (y + 1 < MAX_Y && panelToColor[x, y + 1] == color && move_count(x, y + 1)) { num += count_checkY(x, y + 1); }
      if (y - 1 >= 0 && panelToColor[x, y - 1] == color && move_count(x, y - 1)) { num += count_checkY(x, y - 1); }
      panelToColor[x, y] = color;
    }
    return num;
  }
}
