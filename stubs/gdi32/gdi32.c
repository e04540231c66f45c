/* Stand-in for the gdi32 line functions that 031's DataGridViewPainter (through its Win32 class)
 * draws the matrix grids' cell borders with, which Mono's gdi32 (libgdiplus) lacks: without them
 * every matrix view fails in its paint, and the workstation's packet handler that pumps the paint
 * stops its link to the Gate. It is no part of the product and draws nothing (the cells keep their
 * GDI+ fill, not their border lines). 014's GDIMethods draws the logic editor's XOR rubber bands
 * (lines, rectangles, ellipses while wiring or selecting) with the same functions: without them
 * the editor's window ends at the first mouse drag; here those bands are not drawn. Built by the
 * workstation's and the logic editor's projects with gcc into libgdi32-standin.so;
 * Melrevio.CZGForms.dll.config and LogicEditor.Graph.dll.config beside it send only these
 * functions here. */
void *CreatePen(int style, int width, int color) { return (void *)1; }
int SetROP2(void *hdc, int mode) { return 13; }
void *SelectObject(void *hdc, void *object) { return (void *)1; }
int DeleteObject(void *object) { return 1; }
int MoveToEx(void *hdc, int x, int y, void *point) { return 1; }
int LineTo(void *hdc, int x, int y) { return 1; }
void *GetStockObject(int kind) { return (void *)1; }
int Rectangle(void *hdc, int left, int top, int right, int bottom) { return 1; }
int Ellipse(void *hdc, int left, int top, int right, int bottom) { return 1; }
