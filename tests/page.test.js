// Browser tests of frmTestParaMaster.aspx, one a job, against the site and the freshly seeded
// database that `./run.sh test` starts. They run in order and share that database.
const { test, before, after } = require('node:test');
const assert = require('node:assert');
const { execFileSync } = require('node:child_process');
const { chromium } = require('playwright-core');

const site = process.env.SITE_URL || 'http://127.0.0.1:8080';
let browser;

before(async () => {
  browser = await chromium.launch({
    executablePath: '/usr/bin/chromium',
    args: ['--no-sandbox', '--disable-gpu', '--disable-background-networking', '--disable-component-update',
      '--disable-sync', '--no-first-run'],
  });
});
after(() => browser.close());

// A page in a new browser context, so with a session of its own; page.alerts collects the alerts.
async function newPage() {
  const page = await browser.newPage();
  page.alerts = [];
  page.on('dialog', (d) => { page.alerts.push(d.message().trim()); d.accept(); });
  return page;
}

async function signIn(userId = '42') {
  const page = await newPage();
  await page.goto(site + '/frmLogin.aspx');
  await page.fill('#txtUserId', userId);
  await page.click('#btnLogin');
  await page.waitForURL(/frmTestParaMaster\.aspx/);
  return page;
}

// Runs an action that posts back (partially) and waits until the page has taken the answer in.
async function postback(page, action) {
  await Promise.all([page.waitForResponse((r) => r.request().method() === 'POST'), action()]);
  await page.waitForFunction(() => !Sys.WebForms.PageRequestManager.getInstance().get_isInAsyncPostBack());
}

const column = (page, n) => page.locator(`#gdvParas tr:has(input[id*="_Chk_"]) > td:nth-child(${n})`).allInnerTexts();
const names = (page) => column(page, 3);
const options = (page, id) => page.locator(`#${id} option`).allInnerTexts();
const rowOf = (page, name) => page.locator('#gdvParas tr', { has: page.getByRole('link', { name, exact: true }) });
const sql = (query) => execFileSync('mysql', ['-N', '-B', 'labdb', '-e', query]).toString().trim();
const audit = (category) => sql(`SELECT UserId, ActionCategory, RecordId, TableName, ActionComment, Status, ActionDate
  FROM tbAuditData WHERE ActionCategory = ${category} ORDER BY AuditID`).split('\n').map((l) => l.split('\t'));
const two = (n) => String(n).padStart(2, '0');
const stamp = (d) => `${two(d.getMonth() + 1)}/${two(d.getDate())}/${two(d.getFullYear() % 100)} ${two(d.getHours())}:${two(d.getMinutes())}`;
const selected = (page) => page.$$eval('#pnlUpdatePara select', (s) => s.map((e) => e.options[e.selectedIndex].text));
const paraId = (name) => sql(`SELECT ParaID FROM tbTestParaMaster WHERE ParaNm = '${name}'`);

const firstPage = ['S. Typhi H', 'S. Typhi O', 'Uric Acid', 'Creatinine', 'Urea', 'Bilirubin', 'SGPT', 'SGOT', 'ESR', 'Platelets'];

test('sign in: the page needs a session, and then lists the parameters', async () => {
  const page = await newPage();
  await page.goto(site + '/frmTestParaMaster.aspx');
  assert.match(page.url(), /frmLogin\.aspx/);
  await page.click('#btnLogin');
  assert.match(page.url(), /frmLogin\.aspx/);
  assert.equal(await page.innerText('#lblLoginMsg'), 'Enter a numeric user id.');
  await page.fill('#txtUserId', '42');
  await page.click('#btnLogin');
  await page.waitForURL(/frmTestParaMaster\.aspx/);
  assert.deepEqual(await names(page), firstPage);
  await page.close();
});

test('filter: category narrows the type list, type narrows the grid, Select clears both', async () => {
  const page = await signIn();
  await postback(page, () => page.selectOption('#ddltestcategory', { label: 'Biochemistry' }));
  assert.deepEqual(await options(page, 'ddltesttype'), ['Select', 'KFT', 'LFT']);
  // The category filter applies from the next rebind of the grid on.
  await postback(page, () => page.click('#gdvParas a:text-is("Category")'));
  assert.deepEqual(new Set(await column(page, 6)), new Set(['Biochemistry']));
  assert.equal((await names(page)).length, 6);
  await postback(page, () => page.selectOption('#ddltesttype', { label: 'LFT' }));
  assert.deepEqual(await names(page), ['Bilirubin', 'SGPT', 'SGOT']);
  await postback(page, () => page.selectOption('#ddltestcategory', { label: 'Select' }));
  assert.deepEqual(await options(page, 'ddltesttype'), ['Select']);
  assert.deepEqual(await names(page), firstPage);
  await page.close();
});

test('sort: a header click sorts by its column, a second click reverses it', async () => {
  const page = await signIn();
  await postback(page, () => page.click('#gdvParas a:text-is("Category")'));
  assert.deepEqual(await column(page, 6), ['Serology', 'Serology', ...Array(6).fill('Haematology'), 'Biochemistry', 'Biochemistry']);
  await postback(page, () => page.click('#gdvParas a:text-is("Category")'));
  assert.deepEqual(await column(page, 6), [...Array(6).fill('Biochemistry'), ...Array(4).fill('Haematology')]);
  await page.close();
});

test('page: the second page shows the rows the first did not', async () => {
  const page = await signIn();
  await postback(page, () => page.click('#gdvParas a:text-is("2")'));
  assert.deepEqual(await names(page), ['PCV', 'RBC', 'WBC', 'Hb']);
  await page.close();
});

test('select all: the header box checks every row, clearing a row clears it', async () => {
  const page = await signIn();
  await page.check('#gdvParas input[id*="ChkAll"]');
  for (const box of await page.locator('#gdvParas input[id*="_Chk_"]').all()) assert.ok(await box.isChecked());
  await page.uncheck('#gdvParas input[id*="_Chk_3"]');
  assert.equal(await page.isChecked('#gdvParas input[id*="ChkAll"]'), false);
  await page.check('#gdvParas input[id*="_Chk_3"]');
  assert.equal(await page.isChecked('#gdvParas input[id*="ChkAll"]'), true);
  await page.close();
});

test('add: saves a new parameter with its audit row, refuses a duplicate, needs a type', async () => {
  const page = await signIn();
  await page.click('#btnAddPara');
  assert.ok(await page.isVisible('#pnlNewPara'));
  await postback(page, () => page.selectOption('#ddladdtestCategory', { label: 'Serology' }));
  assert.deepEqual(await options(page, 'ddladdtesttype'), ['Select', 'Widal']);
  assert.ok(await page.isVisible('#pnlNewPara'));
  const fill = async () => {
    await page.selectOption('#ddladdtesttype', { label: 'Widal' });
    await page.fill('#txtPara', 'CRP');
    await page.fill('#txtParaNomenclature', 'C-reactive protein');
    await page.fill('#txtDescription', 'Latex agglutination');
    await page.check('#rblAddUnit input[value="2"]');
    await page.selectOption('#ddladddatatype', { label: 'Numeric' });
    await page.check('#rdbtnDefaultYes');
  };
  await fill();
  const savedAt = new Date();
  await postback(page, () => page.click('#btnSavePara'));
  assert.deepEqual(page.alerts, ['Record Saved Successfully.']);
  assert.equal(await page.isVisible('#pnlNewPara'), false);
  assert.deepEqual(await rowOf(page, 'CRP').locator('td').allInnerTexts(),
    ['1', '', 'CRP', 'C-reactive protein', 'Widal', 'Serology', 'mg/dL', 'Numeric']);
  assert.equal(sql("SELECT ParaDescription, SetAsDefault FROM tbTestParaMaster WHERE ParaNm = 'CRP'"), 'Latex agglutination\t1');
  const [row] = audit(1);
  assert.deepEqual(row.slice(0, 6), ['42', '1', paraId('CRP'), 'tbTestParaMaster', '1', 'Received']);
  assert.ok([stamp(savedAt), stamp(new Date())].includes(row[6]), row[6]);

  await page.click('#btnAddPara');
  await fill();
  await postback(page, () => page.click('#btnSavePara'));
  assert.deepEqual(page.alerts, ['Record Saved Successfully.', 'Role Already Exist!']);
  assert.equal(sql("SELECT COUNT(*) FROM tbTestParaMaster WHERE ParaNm = 'CRP'"), '1');

  await page.click('#btnAddPara');
  await page.selectOption('#ddladdtesttype', { label: 'Select' });
  await page.fill('#txtPara', 'No type');
  await postback(page, () => page.click('#btnSavePara'));
  assert.equal(page.alerts.length, 2);
  assert.equal(sql("SELECT COUNT(*) FROM tbTestParaMaster WHERE ParaNm = 'No type'"), '0');
  assert.equal(audit(1).length, 1);

  // A save the database refuses (a name too long for its column) is reported, and the text stays.
  await page.click('#btnAddPara');
  await page.selectOption('#ddladdtesttype', { label: 'Widal' });
  await page.fill('#txtPara', 'x'.repeat(101));
  await postback(page, () => page.click('#btnSavePara'));
  assert.deepEqual(page.alerts.slice(2), ['Record Not Saved.']);
  assert.equal(await page.inputValue('#txtPara'), 'x'.repeat(101));
  await page.close();
});

test('view and update: the popup shows the parameter, and the update is saved and audited', async () => {
  const page = await signIn();
  await postback(page, () => page.click('#gdvParas a:text-is("ESR")'));
  assert.ok(await page.isVisible('#pnlUpdatePara'));
  assert.deepEqual(await selected(page), ['Haematology', 'ESR', 'Numeric']);
  assert.equal(await page.inputValue('#txtUpdatePara'), 'ESR');
  assert.equal(await page.inputValue('#txtupdateParaNomenclature'), 'Erythrocyte sedimentation rate');
  assert.equal(await page.inputValue('#txtUpdateDesc'), 'Westergren method');
  assert.ok(await page.isChecked('#rblEditUnit input[value="4"]'));
  assert.ok(await page.isChecked('#rdbtneditDefaultYes'));

  // After the type list was narrowed to another category, a parameter without a unit shows its
  // own type and no unit.
  await postback(page, () => page.selectOption('#ddledittestcategory', { label: 'Serology' }));
  await page.click('#btnUpdateCancel');
  await postback(page, () => page.click('#gdvParas a:text-is("SGOT")'));
  assert.deepEqual(await selected(page), ['Biochemistry', 'LFT', 'Numeric']);
  assert.equal(await page.inputValue('#txtUpdatePara'), 'SGOT');
  assert.equal(await page.locator('#rblEditUnit input:checked').count(), 0);
  await page.click('#btnUpdateCancel');
  await postback(page, () => page.click('#gdvParas a:text-is("ESR")'));

  await postback(page, () => page.selectOption('#ddledittestcategory', { label: 'Biochemistry' }));
  assert.deepEqual(await options(page, 'ddledittesttype'), ['Select', 'KFT', 'LFT']);
  assert.ok(await page.isVisible('#pnlUpdatePara'));
  await page.selectOption('#ddledittesttype', { label: 'KFT' });
  await page.fill('#txtUpdatePara', 'ESR 1h');
  await page.fill('#txtupdateParaNomenclature', 'ESR first hour');
  await page.fill('#txtUpdateDesc', 'Wintrobe method');
  await page.check('#rblEditUnit input[value="2"]');
  await page.selectOption('#ddleditdatatype', { label: 'Text' });
  await page.check('#rdbtneditDefaultNo');
  // An update the database refuses (a name too long for its column) is reported, and the text stays.
  await page.fill('#txtUpdatePara', 'x'.repeat(101));
  await postback(page, () => page.click('#btnUpdatePara'));
  assert.deepEqual(page.alerts, ['Record Not Updated.']);
  assert.equal(await page.inputValue('#txtUpdateDesc'), 'Wintrobe method');
  await page.fill('#txtUpdatePara', 'ESR 1h');
  await postback(page, () => page.click('#btnUpdatePara'));
  assert.deepEqual(page.alerts, ['Record Not Updated.', 'Record Updated Successfully.']);
  assert.equal(await page.isVisible('#pnlUpdatePara'), false);
  assert.deepEqual((await rowOf(page, 'ESR 1h').locator('td').allInnerTexts()).slice(2),
    ['ESR 1h', 'ESR first hour', 'KFT', 'Biochemistry', 'mg/dL', 'Text']);
  assert.equal(sql('SELECT ParaDescription, SetAsDefault FROM tbTestParaMaster WHERE ParaID = 6'), 'Wintrobe method\t0');
  assert.deepEqual(audit(2).map((r) => r.slice(0, 6)), [['42', '2', '6', 'tbTestParaMaster', '2', 'Received']]);
  await page.close();
});

test('delete: checked rows are deleted and audited, a parameter in use is refused', async () => {
  const page = await signIn();
  const [sgot, sgpt] = [paraId('SGOT'), paraId('SGPT')];
  await rowOf(page, 'SGOT').locator('input[type=checkbox]').check();
  await rowOf(page, 'SGPT').locator('input[type=checkbox]').check();
  await postback(page, () => page.click('#btnDeletePara'));
  assert.deepEqual(page.alerts, ['Record Deleted Successfully.']);
  assert.equal(await rowOf(page, 'SGOT').count() + await rowOf(page, 'SGPT').count(), 0);
  assert.deepEqual(audit(3).map((r) => r.slice(0, 6)),
    [sgot, sgpt].sort((a, b) => b - a).map((id) => ['42', '3', id, 'tbTestParaMaster', '3', 'Received']));

  await rowOf(page, 'Urea').locator('input[type=checkbox]').check();
  await postback(page, () => page.click('#btnDeletePara'));
  assert.equal(page.alerts[1], 'Cannot Delete Urea Because It is in used');
  assert.equal(await rowOf(page, 'Urea').count(), 1);
  assert.equal(audit(3).length, 2);
  await page.close();
});
